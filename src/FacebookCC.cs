/*
 * Wraps Facebook SDK calls for sharing a link and logging app events. Post shares the URL passed
 * in, and HandleResult invokes the static postSuccessfulAction callback only after a completed
 * share. LogEvent copies string event parameters into an object dictionary and logs them with
 * PlayerProgress.lastPurchasedIAPTier as the event value. The singleton is assigned in Start, so
 * comp is null until that runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using System.Text;


using Dravevia;


public class FacebookCC : MonoBehaviour {
    private static FacebookCC m_component = null;
    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check even when nothing has
    /// subscribed.
    /// </summary>
    public static System.Action<bool, string> postSuccessfulAction = delegate(bool a, string b){};
    public string solvedPuzzlePictureName = "A1.png";
    public static FacebookCC comp {
        get { return m_component; }
    }

    void Start () {
        m_component = this;
    }
    
    /// <summary>
    /// The messagetopost argument becomes the shared link, so it must be an absolute URI string;
    /// new Uri throws on a malformed one before the SDK is called.
    /// </summary>
    public void Post (string messagetopost){

        bool initiateCanvas = true;

        string mess = string.Empty;
        string picturetopost = string.Empty;

        mess = Dravevia.TextHandler.GetString("newlevelMess");
        picturetopost = "https://puzzle-images.example/images/" + solvedPuzzlePictureName;
        Dictionary<string, object> dict = new Dictionary<string, object>()
        { 
                { "contentURL", Dravevia.TextHandler.GetString("facebooklinkURLMess") }, 
                { "title",  mess },
                { "imageURL",  picturetopost },
                { "description", messagetopost }
            };

        if(initiateCanvas) 
            FB.ShareLink(new Uri(messagetopost), string.Empty, string.Empty, null, HandleResult);
     }

    /// <summary>
    /// Errors, cancellation and an empty raw result all end silently. Only a non-empty raw result
    /// from an uncancelled, error-free share fires the callback with true.
    /// </summary>
    protected void HandleResult(IResult result)
    {
        if (result == null)
        {
            return;
        }
        
        if (!string.IsNullOrEmpty(result.Error))
        {
        }
        else if (!result.Cancelled)
        {
            if (!string.IsNullOrEmpty(result.RawResult))
            {
                postSuccessfulAction(true, string.Empty);
            }
        } else {
        }   
    }

    /// <summary>
    /// Each parameter key must be unique, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    public void LogEvent(string eventName, FAA.EventParameters eventParams) {

        Dictionary<string, object> dict = new Dictionary<string, object>();
        foreach (KeyValuePair<string, string> item in eventParams)
        {
            dict.Add(item.Key, item.Value);
        }

        if (String.Compare(eventName, "FE_PURCHASE_MADE") == 0) {
            FB.LogAppEvent (eventName,
                PlayerProgress.lastPurchasedIAPTier,
                dict
            );
        }
        else {
            FB.LogAppEvent (eventName,
                PlayerProgress.lastPurchasedIAPTier,
                dict
            );
        }
    }
}
