/*
 * Downloads an icon image when the scene starts and a puzzle image on request, keeps each as bytes
 * and also saves it as a PNG under the persistent data path. PostTweet picks one of the two images
 * by tweetType and passes both its file path and its bytes to Tweeter. After a tweet is handed
 * off, tokens may be granted according to Popup.comp.facebookposttype and a stored tweet counter,
 * and an analytics event is logged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using System.IO;

public class Twitter : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so comp is null before any instance has woken.
    /// </summary>
    static Twitter m_component;

    public static Twitter comp
    {
        get { return m_component; }
    }
    
    [Serializable]
    public class Config
    {
		public string key;
		public string secret;
    }
	
	// Our config
    public Config twitterConfig;

	byte[] iconImg;
	WWW iconImgWWW;
	byte[] puzzleImg;
	WWW puzzleImgWWW;
	byte[] tweetImage;

	void Awake()
	{
		m_component = this;
	}

    void Start()
    {
		StartCoroutine (getIconBytes ("https://images.example/images/icon_1024x512.png"));
    }


    public IEnumerator getIconBytes(string path)
    {



        iconImgWWW = new WWW(path);
        yield return iconImgWWW;

        // If the download fails, the bytes stay null and no file is written.
        iconImg = string.IsNullOrEmpty(iconImgWWW.error) ? iconImgWWW.bytes : null;

		Debug.Log ("AW OUT getIconBytes" + iconImgWWW.error);

		if (string.IsNullOrEmpty (iconImgWWW.error)) {
            
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/iconImage.png", iconImg);
		}
	}

	public IEnumerator getPuzzleImageBytes(string path)
	{
		Debug.Log ("AW OUT getPuzzleImageBytes" + path);




		puzzleImgWWW = new WWW(path);
		yield return puzzleImgWWW;

		puzzleImg = string.IsNullOrEmpty(puzzleImgWWW.error) ? puzzleImgWWW.bytes : null;

		Debug.Log ("AW OUT getPuzzleImageBytes" + puzzleImgWWW.error);
		if (string.IsNullOrEmpty (puzzleImgWWW.error)) {
			System.IO.File.WriteAllBytes (Application.persistentDataPath + "/puzzleImage.png", puzzleImg);
		}
	}

    /// <summary>
    /// A tweetType of 1 selects the icon, and any other value selects the puzzle image.
    /// </summary>
    public void PostTweet(string tweet, int tweetType)
    {

        string path;
        if (tweetType == 1)
        {
			tweetImage = iconImg; 

			path = Application.persistentDataPath + "/iconImage.png";
        }
        else
        {

			tweetImage = puzzleImg; 
			path = Application.persistentDataPath + "/puzzleImage.png";
        }

        // When CanTweet is false, nothing is posted and no reward is given.
        if (Tweeter.Instance.CanTweet)
        {

            Tweeter.TweetParams tParams = new Tweeter.TweetParams();
            tParams.message = tweet;
			tParams.ios.imagePath = path; // images on ios has to be saved but android can use raw bytes of the image
			tParams.android.imageData = tweetImage;
            Tweeter.Instance.Tweet(tParams, null);
            doTweetSuccessStuff();
        }

    }



    private void doTweetSuccessStuff()
    {
        // Post type 0 rewards the first tweet of each counter cycle. Post type 1 always pays the
        // quest reward.
        if (Popup.comp.facebookposttype == 0)
        {

            if (PlayerProgress.GetNumTwitterTweets() == 0)
            {

                PlayerProgress.GiveTokens(Supersonic.ConfigHandler.GetInt("NumTokensForTweet"));
                PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets() + 1);

            }
            else
            {
                PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets() + 1);
                var numTweetsSent = PlayerProgress.GetNumTwitterTweets();
                var maxParam = Supersonic.ConfigHandler.GetInt("NumTweetsForFreeToken");
                // The counter resets once it passes the limit. With a limit of 3, the counter goes
                // 0→1 with a reward, then 2, 3, 4→0, so every fourth tweet is rewarded.
                if (numTweetsSent > maxParam)
                {
                    PlayerProgress.SetNumTwitterTweets(0);

                }
            }

        }
        // this must be a quest tweet
        if (Popup.comp.facebookposttype == 1)
        {
            PlayerProgress.GiveTokens(Supersonic.ConfigHandler.GetInt("NumTokensForQuestTweet"));
        }

        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWEETED_TO_TWITTER);

    }

}
