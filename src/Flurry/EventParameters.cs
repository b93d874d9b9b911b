/*
 * Holds Flurry event parameters as a string-to-string dictionary, with a readable dump such as
 * [Flurry.EventParameters "a"->"1" ] and an int overload of Add.
 */
using System.Collections.Generic;

namespace Flurry
{
    #region EXTENSION
    public class EventParameters : Dictionary<string, string>
    {
        public override string ToString()
        {
            var s = "[Flurry.EventParameters";

            foreach (var i in this)
            {
                s += string.Format(" \"{0}\"->\"{1}\" ", i.Key, i.Value);
            }

            s += "]";

            return s;
        }

        /// <summary>
        /// Converts with int.ToString, and a duplicate key throws just as the base Add does.
        /// </summary>
        public void Add(string key, int val)
        {
            Add(key, val.ToString());
        }
    }
    #endregion
}
