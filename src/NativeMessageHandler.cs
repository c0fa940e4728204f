using UnityEngine;

/// <summary>
/// Receives the messages native code sends to this object and raises onMessage with each.
/// </summary>
public class NativeMessageHandler : MonoBehaviour
{
	public static event System.Action<string> onMessage;

	void OnNativeMessage(string message)
	{
		if (onMessage != null)
		{
			onMessage(message);
		}
	}
}
