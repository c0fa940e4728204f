using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravevia
{
  /// <summary>
  /// Holds one language column of a tab-separated text table, split across dictionaries of at most
  /// 256 entries each.
  /// </summary>
  public static class TextHandler
  {
    static Dictionary<string,string> m_Dictionary = null;
    static List<Dictionary<string,string>> m_DictionaryList = null;
    static Dictionary<string, string> m_LastDictionary = null;

    /// <summary>
    /// Fixed at 20 slots, so the header row must list no more than 20 language names.
    /// </summary>
    public static string[] languagenames = new string[20];
    public static int NumberOfLanguages = 0;


    // Is the dictionary loaded
    public static bool isReady
    {
      // Only shows that SetUpTextFile has run; lookups go through m_DictionaryList.
      get { return m_Dictionary != null; }
    }

    // Load in a file
    public static void SetUpTextFile ( TextAsset file, string language )
    {
      // default text is english
      int langnum=1;

      m_Dictionary = new Dictionary<string, string>();
      m_DictionaryList = new List<Dictionary<string, string>>(1);
      m_LastDictionary = null;


      // With no file given, the TGtext asset in Resources is used; it must exist, or reading its
      // text throws.
      if (file == null)
      {
        // Find the appropriate file
        var filename = "TGtext";
        file = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
      }

      var lines = TextUtils.Lines(file.text);

      var first = 0; 
      foreach (var line in lines)
      {
        // if we encounter a line starting with '//', we assume it is a comment and ignore it
        if (line.StartsWith("//")) continue;

        var parts = line.Split(new [] { '\t' }, StringSplitOptions.None);
        var length = parts.Length;
        if (length > 1)

        {
          // Only the first row keyed exactly "langageheadingsMess" picks the column. Rows before
          // it use column 1, and the header row itself is also stored as a token.
          if (first == 0 && parts [0] == "langageheadingsMess")
          {
            NumberOfLanguages = 0;
            var not_yet_done=true;

            while (not_yet_done)
            {
              // Header cells are read until one parses as an integer, so the row must end with a
              // numeric cell. For example, "langageheadingsMess\tEnglish\tFrench\t0" gives two
              // languages.
              var parse = parts [NumberOfLanguages + 1];
              Int32 res = 0;
              var ok = false;
              ok = Int32.TryParse (parse, out res);


              if (!ok)
              {
                languagenames[NumberOfLanguages] = parse;

                NumberOfLanguages++;
              } 
              else
              {
                not_yet_done = false;
              }
            }

            for (int i = 0; i < NumberOfLanguages; i++)
            {
              if(languagenames[i] == language)
              {
                // Column 0 is the key, so French at index 1 reads column 2. An unknown language
                // keeps column 1.
                langnum = i+1;
              }
            }


            first = 1;
          }

          // Lowercased so GetString lookups ignore case and "Mess" endings match.
          var key = parts[0].ToLower();

          // add tokens which end in 'mess' to the dictionary, so that we can look up the appropriate value for a given token
          // 'mess' is also known as message
          if (key.EndsWith("mess"))
          {
            // Every token row must have a cell for the chosen column.
            AddToken(key, parts[langnum]);
          }
        }
      }

    }


    // Load in a file
    public static void SetUpTextFile ( string filetext, string language )
    {
      // default text is english
      int langnum=1;

      // Same parsing as the TextAsset overload, for text already in memory. Keep both in step.
      m_Dictionary = new Dictionary<string, string>();
      m_DictionaryList = new List<Dictionary<string, string>>(1);
      m_LastDictionary = null;

      var lines = TextUtils.Lines(filetext);

      var first = 0; 
      foreach (var line in lines)
      {
        // if we encounter a line starting with '//', we assume it is a comment and ignore it
        if (line.StartsWith("//")) continue;

        var parts = line.Split(new [] { '\t' }, StringSplitOptions.None);
        var length = parts.Length;
        if (length > 1)

        {
          if (first == 0 && parts [0] == "langageheadingsMess")
          {
            NumberOfLanguages = 0;
            var not_yet_done=true;

            while (not_yet_done)
            {
              var parse = parts [NumberOfLanguages + 1];
              Int32 res = 0;
              var ok = false;
              ok = Int32.TryParse (parse, out res);


              if (!ok)
              {
                languagenames[NumberOfLanguages] = parse;

                NumberOfLanguages++;
              } 
              else
              {
                not_yet_done = false;
              }
            }

            for (int i = 0; i < NumberOfLanguages; i++)
            {
              if(languagenames[i] == language)
              {
                langnum = i+1;
              }
            }


            first = 1;
          }

          var key = parts[0].ToLower();

          // add tokens which end in 'mess' to the dictionary, so that we can look up the appropriate value for a given token
          // 'mess' is also known as message
          if (key.EndsWith("mess"))
          {
            AddToken(key, parts[langnum]);
          }
        }
      }
    }

    // Access a token
    public static string GetString(string label)
    {
      // Remove case sensitivity
      string key = label.ToLower();

      // SetUpTextFile must run first; before that, m_DictionaryList is null.
      string result = GetToken(key);

      // Callers never get null; a missing token shows as visible placeholder text.
      if(result == null)
      {
        //This text will show up in game if we need to find a new token 
        result = "@@@@";
      }

      return result;
    }

    // IEnumerator to wait until the file is loaded
    public static IEnumerator WaitUntilReady()
    {
      while (!isReady) yield return null;
    }

    // Add a token to the dictionary
    static void AddToken(string key, string token)
    {
      // create a new dictionary if one does not exist, or if the current dictionary has already reached capacity (256)
      if ( m_LastDictionary == null || m_LastDictionary.Count == 256)
      {
        // For example, 600 tokens fill three dictionaries of 256, 256 and 88.
        m_LastDictionary = new Dictionary<string, string>();
        m_DictionaryList.Add(m_LastDictionary);
      }

      // The first occurrence of a key wins and later ones are dropped, across all buckets.
      // Dictionary.Add would throw on a repeat within one bucket.
      if ( GetToken(key) != null)
      {
        // prevent duplicating keys (^_^)
      }
      else
      {
        m_LastDictionary.Add(key, token);
      }
    }

    // Get the token from the dictionary
    static string GetToken(string key)
    {
      // Buckets are searched in insertion order.
      foreach(Dictionary<string, string> dico in m_DictionaryList)
      {
        if ( dico.ContainsKey(key))
        {
          return dico[key];
        }
      }
      return null;
    }

  }
}
