/*
 * Posts tweets through the Prime31 Android Twitter plugin with a downloaded icon image attached.
 * Start initialises the plugin from the serialised key and secret, fetches the icon bytes and also
 * caches them as iconImage.png under persistentDataPath. PostTweet posts at once when logged in;
 * otherwise it opens the login dialog, and a coroutine posts once login completes.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using Prime31;

public class Twitter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read through comp, so the most recently awakened instance is the one
    /// exposed.
    /// </summary>
    private static Twitter m_component = null;

    [System.Serializable]
    public class Config
    {
        public string key;
        public string secret;
    }

    public Twitter.Config twitterConfig;

    private byte[] iconImg;
    private WWW iconImgWWW;

    private byte[] tweetImage;

    public static Twitter comp
    {
        get
        {
            return m_component;
        }
    }
    #region monobehaviour
    void OnEnable()
    {
        TwitterManager.loginSucceededEvent += loginDidSucceedEvent;
        TwitterManager.loginFailedEvent += loginDidFailEvent;
        TwitterManager.requestDidFinishEvent += requestSucceededEvent;
        TwitterManager.requestDidFailEvent += requestFailedEvent;
    }

    // ensures we dont receive events when we are in the background or for down stream scenes
    void OnDisable()
    {
        // Remove all the event handlers
        TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
        TwitterManager.loginFailedEvent -= loginDidFailEvent;
        TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
        TwitterManager.requestDidFailEvent -= requestFailedEvent;
    }
    #endregion

    void Awake()
    {
        m_component = this;
    }

    // Use this for initialization
    void Start()
    {
        TwitterAndroid.init(twitterConfig.key, twitterConfig.secret, "twitterplugin");

        StartCoroutine(getIconBytes("https://cdn.example/images/english/000.jpg"));
    }

    public IEnumerator getIconBytes(string path)
    {
        iconImgWWW = new WWW(path);
        yield return iconImgWWW;
        // The bytes are kept even when the download reports an error; only an error-free download
        // is written to disk.
        iconImg = iconImgWWW.bytes;

        Debug.Log("AW OUT getIconBytes" + iconImgWWW.error + "  " + Application.persistentDataPath);
        if (string.IsNullOrEmpty(iconImgWWW.error))
        {
            File.WriteAllBytes(Application.persistentDataPath + "/iconImage.png", iconImg);
        }
    }


    public void PostTweet(string tweet)
    {
        // Whatever icon bytes exist at call time are attached, which is null if the download has
        // not finished yet.
        tweetImage = iconImg;
        if (TwitterAndroid.isLoggedIn())
        {
            TwitterAndroid.postStatusUpdate(tweet, tweetImage);
        }
        else
        {
            TwitterAndroid.showLoginDialog(false);

            // The image is passed in now, so a later icon download does not change this tweet.
            StartCoroutine(tweetWhenLoggedIn(tweet, tweetImage));
        }
    }

    IEnumerator tweetWhenLoggedIn(string tweet, byte[] tweetImg)
    {
        // Polls once per frame and keeps waiting for as long as the user stays logged out.
        while (!TwitterAndroid.isLoggedIn())
        {
            yield return null; // wait until we are logged in
        }

        TwitterAndroid.postStatusUpdate(tweet, tweetImg);

        yield return null;
    }

    #region events

    void loginDidSucceedEvent(string username)
    {
    }

    void loginDidSucceedEvent()
    {
    }

    void loginDidFailEvent(string error)
    {
    }

    void twitterInitializedEvent()
    {
    }

    void requestSucceededEvent(object response)
    {
    }

    void requestSucceededEvent()
    {
    }

    void doTweetSuccessStuff()
    {
    }

    public void requestFailedEvent(string error)
    {
    }

    #endregion
}
