using UnityEngine;

/// <summary>
/// A list of assets found by name.
/// </summary>
public class ObjectListAsset : ScriptableObject
{
	public Object[] objects;

	public T GetObject<T>(string name) where T : Object
	{
		foreach (Object obj in objects)
		{
			if (obj != null && obj.name == name)
			{
				return obj as T;
			}
		}
		return null;
	}
}
