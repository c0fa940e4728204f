/*
 * Activates the layout that matches the screen's aspect ratio and shows a toast. Unless
 * devSkipDownload is set, it downloads data and waits for it, then loads the wordclimber scene.
 */
using UnityEngine;
using System.Collections;

public class Boot : MonoBehaviour
{
	public bool devSkipDownload;
	public GameObject _2_3;
	public GameObject _3_4;
	public GameObject _9_16;

	static Boot _instance;
	public static Boot instance { get { return _instance; } }
	
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	IEnumerator Start ()
	{
		_2_3.SetActive(false);
		_3_4.SetActive(false);
		_9_16.SetActive(false);	
		
		float w = Screen.width;
		float h = Screen.height;
		float aspect = w/h;
		
		// Examples: 1536x2048 gives 0.75 and picks _3_4, 640x960 gives about 0.667 and picks _2_3,
		// and 1080x1920 gives 0.5625 and picks _9_16.
		if (aspect > 0.7f)
		{
			_3_4.SetActive(true);
		}
		else if (aspect > 0.6f)
		{
			_2_3.SetActive(true);
		}
		else
		{
			_9_16.SetActive(true);
		}

		Prime31.EtceteraAndroid.showToast("Welcome to Crossword Climber", false);
		if ( !devSkipDownload ) {
			bool isLive = false;
			var bundleId = AndroidUtils.bundleid;
			// isLive is true only when the bundle id contains that prefix, and it is passed on to
			// the download.
			isLive = bundleId.Contains( "com.valterix" );

			DataDownload.instance.BeginDownload( isLive ); 
			yield return StartCoroutine( DataDownload.instance.WaitUntilCompleted() );

			yield return null;
		}
        Application.LoadLevel("wordclimber");
    }
}
