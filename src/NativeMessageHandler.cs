/*
 * Keeps the latest instance and forwards each string passed to HandleMessage to the static
 * onMessage event.
 */
using System;
using UnityEngine;

    public class NativeMessageHandler : MonoBehaviour
    {
        static NativeMessageHandler m_Instance;
        public static NativeMessageHandler instance {
            get {
                return m_Instance;

            }
        }

        /// <summary>
        /// Starts with an empty handler so raising it with no subscribers doesn't throw.
        /// </summary>
        public static event Action<string> onMessage = (string a) => {};
       
        void Awake()
        {
            m_Instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }

        void HandleMessage(string message)
        {
            onMessage(message);
        }

    }
