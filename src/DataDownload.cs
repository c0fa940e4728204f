using UnityEngine;
using System.Collections;

/// <summary>
/// Fetches the data files from the live or the test folder of the data server into Data.
/// </summary>
public class DataDownload : MonoBehaviour
{
	public string address;
	public string[] files = { "Text", "config", "Exchange" };

	static DataDownload _instance;
	public static DataDownload instance { get { return _instance; } }

	int pending;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void BeginDownload(bool isLive)
	{
		foreach (string file in files)
		{
			StartCoroutine(Fetch(address + (isLive ? "live/" : "test/") + file + ".txt", file));
		}
	}

	IEnumerator Fetch(string url, string file)
	{
		pending++;
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Data.instance.SetText(file, www.text);
		}
		pending--;
	}

	public IEnumerator WaitUntilCompleted()
	{
		while (pending > 0)
		{
			yield return null;
		}
	}
}
