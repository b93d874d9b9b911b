/*
 * Reports a platform id that the static constructor fixes to UNITY_ANDROID, so id returns that
 * value wherever the code runs.
 */
namespace Toolbox
{
    public static class UnityPlatform
    {
        #region INNER CLASSES
        public enum Id
        {
            /// <summary>
            /// The members after UNKNOWN count up from 1 in declaration order.
            /// </summary>
            UNKNOWN = 0,
            UNITY_IPHONE,
            UNITY_ANDROID,
            UNITY_WP8,
            UNITY_STANDALONE_OSX,
            UNITY_STANDALONE_WIN,
            UNITY_METRO
        }
        #endregion

        #region VARIABLES
        private static Id _id;
        #endregion

        #region PROPERTIES
        public static Id id { get { return _id; } }
        #endregion

        #region INIT
        static UnityPlatform()
        {
            _id = Id.UNITY_ANDROID;
        }
        #endregion
    }
}
