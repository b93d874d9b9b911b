/*
 * Guards that probe a list index, an array index or a null value. On failure they log and build a
 * message with the label, size, index, the collection's ToString and the fixed platform string. By
 * default they then throw a plain Exception with it, while passing false only logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Toolbox
{
    public static class Try
    {
        private static string platform = "Device-Android";

        public static void CatchArgumentOutOfRangeException<T>(string label, List<T> list, int index, bool throwNewSystemException = true)
        {
            try
            {
                // The read is only a probe and its value is discarded. A null list throws
                // NullReferenceException out of the method, since only the range exception is
                // caught.
                var t = list[index];
            }
            catch(ArgumentOutOfRangeException e)
            {
                e.Log();

                // For label "Bag", 3 items and index 5, this gives [Bag] Count=3 Index=5, then the
                // list's ToString and (Device-Android).
                string info = string.Format("[{0}] Count={1} Index={2} {3} ({4})", label, list.Count, index, list, platform);

                if(throwNewSystemException)
                {
                    throw new Exception(info);
                }
            }
        }

        public static void CatchIndexOutOfRangeException<T>(string label, T[] array, int index, bool throwNewSystemException = true)
        {
            try
            {
                var t = array[index];
            }
            catch(IndexOutOfRangeException e)
            {
                e.Log();

                string info = string.Format("[{0}] Length={1} Index={2} {3} ({4})", label, array.Length, index, array, platform);

                if(throwNewSystemException)
                {
                    throw new Exception(info);
                }
            }
        }

        public static void CatchNullReferenceException<T>(string label, T obj, bool throwNewSystemException = true)
        {
            if(obj == null)
            {
                NullReferenceException(label, throwNewSystemException);
            }
        }

        /// <summary>
        /// The label is built only when obj is null, so the passing path does no string work.
        /// </summary>
        public static void CatchNullReferenceException<T>(Func<string> labelFunc, T obj, bool throwNewSystemException = true)
        {
            if(obj == null)
            {
                NullReferenceException(labelFunc(), throwNewSystemException);
            }
        }

        private static void NullReferenceException(string label, bool throwNewSystemException = true)
        {
            string info = string.Format("[{0}] obj is null ({1})", label, platform);
            Debug.LogError(info);

            if(throwNewSystemException)
            {
                throw new Exception(info);
            }
        }
    }
}
