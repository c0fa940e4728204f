using UnityEngine;

public static class AndroidUtils
{
	/// <summary>
	/// The store's licence key for this app; none is built in.
	/// </summary>
	public static string licenseKey = string.Empty;

	public static string bundleid { get { return Application.identifier; } }

	public static string version { get { return Application.version; } }

	public static bool isAmazonBuild
	{
		get
		{
#if AMAZON
			return true;
#else
			return false;
#endif
		}
	}

	/// <summary>
	/// Whether the GPU can run the blur and exposure effects.
	/// </summary>
	public static bool decentShaderSupport()
	{
		return SystemInfo.graphicsShaderLevel >= 30;
	}
}
