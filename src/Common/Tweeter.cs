/*
 * Posts a status message, with optional image bytes, through the Prime31 Twitter plugin on
 * Android, logging the player in first if needed. Only one post runs at a time: Tweet claims
 * CanTweet, and the plugin's finish, fail or login-failed events release it. The optional callback
 * is called once with the result and then cleared. Start must have run first, since it initialises
 * the plugin and subscribes to its events.
 */
using UnityEngine;

namespace Common
{
    public class Tweeter : MonoBehaviour
    {
        /// <summary>
        /// Tweet reads only android.imageData; a null array posts text only.
        /// </summary>
        public class TweetParams
        {
			public string message;

			public class iOS
			{
				public string imagePath;
			}
			public iOS ios = new iOS();

			public class Android
			{
				public byte[] imageData;
			}
			public Android android = new Android();
		}

		private void Awake()
		{
			Instance = this;
		}

        [SerializeField]
        private string key;
        [SerializeField]
        private string secret;

        public static Tweeter Instance { get; private set; }

        public bool CanTweet { get; private set; }
        public bool IsLoggingIn { get; private set; }

        private System.Action<bool> action;

        private void Start()
        {
            CanTweet = true;

            Prime31.TwitterAndroid.init(key, secret, "twitterplugin");

            Prime31.TwitterManager.loginSucceededEvent += OnLoginSucceededEvent;
            Prime31.TwitterManager.loginFailedEvent += OnLoginFailedEvent;
            Prime31.TwitterManager.requestDidFinishEvent += OnRequestDidFinishEvent;
            Prime31.TwitterManager.requestDidFailEvent += OnRequestDidFailEvent;
        }

        private void OnDestroy()
        {
            Prime31.TwitterManager.loginSucceededEvent -= OnLoginSucceededEvent;
            Prime31.TwitterManager.loginFailedEvent -= OnLoginFailedEvent;
            Prime31.TwitterManager.requestDidFinishEvent -= OnRequestDidFinishEvent;
            Prime31.TwitterManager.requestDidFailEvent -= OnRequestDidFailEvent;
        }

        /// <summary>
        /// Returns false without posting while another post is running. Otherwise it returns true,
        /// and the outcome arrives later through onDone.
        /// </summary>
        public bool Tweet(TweetParams tweetParams, System.Action<bool> onDone = null)
        {			
			string message = tweetParams.message;
			if (!CanTweet)
            {
                return false;
            }
            CanTweet = false;
            action = onDone;
			byte[] imageData = tweetParams.android.imageData;
			if (Prime31.TwitterAndroid.isLoggedIn())
            {
                if (imageData == null)
                {
                    Prime31.TwitterAndroid.postStatusUpdate(message);
                }
                else
                {
                    Prime31.TwitterAndroid.postStatusUpdate(message, imageData);
                }
            }
            else
            {
                // IsLoggingIn stays true until a login event clears it. The waiting coroutine then
                // posts if the login worked, or reports false otherwise.
                IsLoggingIn = true;
                Prime31.TwitterAndroid.showLoginDialog(false);
                StartCoroutine(
                    Toolbox.Coroutines.WaitForConditionThenDoAction(
                        () => !IsLoggingIn,
                        () =>
                        {
                            if (Prime31.TwitterAndroid.isLoggedIn())
                            {
                                if (imageData == null)
                                {
                                    Prime31.TwitterAndroid.postStatusUpdate(message);
                                }
                                else
                                {
                                    Prime31.TwitterAndroid.postStatusUpdate(message, imageData);
                                }
                            }
                            else
                            {
                                if (null != action)
                                {
                                    action(false);
                                }
                                action = null;
                            }
                        }
                    )
                );
            }

            return true;
        }

        private void OnLoginSucceededEvent(string s)
        {
            IsLoggingIn = false;
        }

        /// <summary>
        /// Frees CanTweet after a failed login; the coroutine waiting in Tweet then reports false.
        /// </summary>
        private void OnLoginFailedEvent(string s)
        {
            IsLoggingIn = false;
            CanTweet = true;
        }

        /// <summary>
        /// Reports success and frees CanTweet for the next post.
        /// </summary>
        private void OnRequestDidFinishEvent(object o)
        {
            if (null != action)
            {
                action(true);
            }
            action = null;
            CanTweet = true;
        }

        private void OnRequestDidFailEvent(string s)
        {
            if (null != action)
            {
                action(false);
            }
            action = null;
            CanTweet = true;
        }
    }

}
