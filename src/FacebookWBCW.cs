/*
 * Shares a puzzle or quest result to Facebook and forwards analytics events as Facebook app
 * events. Start stores the instance in a static field, so callers reach it through comp only after
 * that. Post picks the title, image and link from the popup's post type and calls ShareLink.
 * HandleResult then reports success through the static postSuccessfulAction callback.
 */
using UnityEngine;
using System.Collections.Generic;

using Facebook.Unity;

public class FacebookWBCW : MonoBehaviour {

    public string solvedPuzzlePictureName = "A1_256.png";
    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscriber does nothing.
    /// </summary>
    public static System.Action<bool, string> postSuccessfulAction = delegate(bool a, string b) {    };

    static FacebookWBCW m_component = null;

    public static FacebookWBCW comp
    {
        get
        {
            return m_component;
        }
    }

    void Start()
    {
        m_component = this;
    }

    //used for messages that get posted by you to your friends and their feeds
    public void Post(string messagetopost)
    {
        int running = 1;
        string title = "";
        string imageURL = "";
        string redirectlink = "";

        // Post type 0 shares the solved puzzle picture. Its redirect uses the same file name with
        // .png swapped for .php, so A1_256.png becomes A1_256.php.
        if (Popup.comp.facebookposttype == 0)
        {
            title = Titles.comp.puzzleTitle.label.text;
            imageURL = "https://share-host.example/images/" + solvedPuzzlePictureName;
            redirectlink = "https://share-host.example/redirects/" + solvedPuzzlePictureName;
            redirectlink = redirectlink.Replace(".png", ".php");
        }
        if (Popup.comp.facebookposttype == 1)
        {
            // Integer division groups beaten quests in threes. For example, 7 beaten quests gives
            // 7/3+1 = 3, which selects the text key PCstatuslevel3Mess.
            title = Supersonic.TextHandler.GetString("PCstatuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten() / 3) + 1) + "Mess");
            imageURL = "https://share-host.example/images/icon_1024x512.png";
            redirectlink = "https://share-host.example/redirects/quest.php";
        }

        Dictionary<string, object> dataToPost = new Dictionary<string, object>(); // extra data


        dataToPost.Add("contentURL", Supersonic.TextHandler.GetString("PCfacebooklinkURLMess"));
        dataToPost.Add("title", title);
        dataToPost.Add("imageURL", imageURL);
        dataToPost.Add("description", messagetopost);

        if (running == 1)
        {
            Facebook.Unity.FB.ShareLink(new System.Uri(redirectlink), title, messagetopost, new System.Uri(imageURL), HandleResult);
        }
    }

    //uses the IShareResult class
    protected void HandleResult(Facebook.Unity.IResult result)
    {
        if (result == null)
        {
            return;
        }

        // Some platforms return the empty string instead of null.
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult))
        {
            postSuccessfulAction(true, "");
        }
    }

    public void LogEvent(string eventName, Flurry.EventParameters eventParams)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        foreach (KeyValuePair<string, string> Parameter in eventParams)
        {
            parameters.Add(Parameter.Key, Parameter.Value);
        }

        // Purchase events get a _GOOGLE suffix. Every event carries lastPurchasedIAPTier as its
        // value.
        if (string.Compare(eventName, "FE_PURCHASE_MADE") == 0)
        {
            Facebook.Unity.FB.LogAppEvent(eventName + "_GOOGLE", PlayerProgress.lastPurchasedIAPTier, parameters);
        }
        else
        {
            Facebook.Unity.FB.LogAppEvent(eventName, PlayerProgress.lastPurchasedIAPTier, parameters);
        }
    }

}
