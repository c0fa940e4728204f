using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's data files: the downloaded copy when one came, else the copy bundled in Resources.
/// </summary>
public class Data : MonoBehaviour
{
	static Data _instance;
	public static Data instance { get { return _instance; } }

	Dictionary<string, string> downloaded = new Dictionary<string, string>();

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetText(string name, string text)
	{
		downloaded[name] = text;
	}

	public string GetText(string name)
	{
		string text;
		if (downloaded.TryGetValue(name, out text))
		{
			return text;
		}
		return ((TextAsset)Resources.Load(name)).text;
	}

	/// <summary>
	/// The version the config in use declares.
	/// </summary>
	public string GetVersion()
	{
		return Dravevia.ConfigHandler.GetString("DataVersion");
	}
}
