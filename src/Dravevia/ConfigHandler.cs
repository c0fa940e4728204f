/*
 * Parses tab-separated text into a map from a lowercased key to its remaining fields, then serves
 * those fields as strings, ints or floats. Both Init overloads parse in the same way and differ
 * only in where the text comes from. Init must run before any getter, because the getters read the
 * dictionary directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravevia
{
	public static class ConfigHandler
	{
		static Dictionary<string, string[]> m_Dictionary = null;
		/// <summary>
		/// This becomes true as soon as Init assigns the dictionary, before the lines are parsed.
		/// </summary>
		public static bool isReady { get { return m_Dictionary != null; } }
		
		public static void Init (TextAsset file)
		{
			m_Dictionary = new Dictionary<string, string[]> ();
			
			// A null file falls back to the "config" TextAsset in Resources.
			if (file == null)
			{
				string path = "config";
				file = (TextAsset)Resources.Load (path, typeof(TextAsset));
			}
	
			string[] lines = TextUtils.Lines (file.text);
	
			foreach (string line in lines)
			{
				// Only lines beginning with // in the first column are skipped, so an indented //
				// line is parsed.
				if (line.StartsWith ("//"))
				{
					continue;
				}
	
				// RemoveEmptyEntries merges repeated tabs, so "AmazonBannersOn\t\t1" gives key
				// "amazonbannerson" and values ["1"].
				string[] words = line.Split (new char[] {'\t'}, System.StringSplitOptions.RemoveEmptyEntries);
				int wCount = words.Length;
	
				if (wCount > 1)
				{
					string currentKey = words [0].ToLower ();
					string[] keyVals = new string[wCount - 1];
					for (int i = 1; i < wCount; i++)
					{
						keyVals [i - 1] = words [i];
					}
					// Add throws on a duplicate key, and "Foo" and "foo" count as duplicates after
					// lowercasing.
					m_Dictionary.Add (currentKey, keyVals);
				}
			}
		}
	
		public static void Init (string filetext)
		{
			m_Dictionary = new Dictionary<string, string[]> ();
			
			string[] lines = TextUtils.Lines (filetext);
	
			foreach (string line in lines)
			{
				if (line.StartsWith ("//"))
				{
					continue;
				}
	
				string[] words = line.Split (new char[] {'\t'}, System.StringSplitOptions.RemoveEmptyEntries);
				int wCount = words.Length;
	
				if (wCount > 1)
				{
					string currentKey = words [0].ToLower ();
					string[] keyVals = new string[wCount - 1];
					for (int i = 1; i < wCount; i++)
					{
						keyVals [i - 1] = words [i];
					}
					m_Dictionary.Add (currentKey, keyVals);
				}
			}
		}
		
		public static bool KeyExists (string key)
		{
			key = key.ToLower ();
			return m_Dictionary.ContainsKey (key);
		}
		
		public static string GetString (string key)
		{
			return GetString (key, 0);
		}
		
		public static string GetString (string key, int index)
		{
			if (KeyExists (key))
			{
				// The key is lowercased again because KeyExists lowercased only its own copy.
				key = key.ToLower ();
				string[] keyArray = m_Dictionary [key];
				// The index must be less than the number of values on the line, or the lookup
				// throws.
				return keyArray [index];
			} else
			{
				return string.Empty;
			}
		}
		
		public static int GetInt (string key)
		{
			return GetInt (key, 0);
		}
		
		public static int GetInt (string key, int index)
		{
			string valString = GetString (key, index);
			int valInt = 0;
			// A missing key gives an empty string, and that or any non-numeric text fails TryParse
			// and leaves 0.
			int.TryParse(valString, out valInt);
			return valInt;
		}
		
		public static float GetFloat (string key)
		{
			return GetFloat (key, 0);
		}
		
		public static float GetFloat (string key, int index)
		{
			string valString = GetString (key, index);
			float valFloat = 0.0f;
			// Config values use a dot as the decimal separator, whatever the device locale.
			float.TryParse(valString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out valFloat);
			return valFloat;
		}
		
		public static IEnumerator WaitUntilReady ()
		{
			while (!isReady)
			{
				yield return null;
			}
		}
	}
}
