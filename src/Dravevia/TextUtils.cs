/*
 * Splits a string into lines with a StringReader and can drop lines by prefix before returning
 * them as a string array. The one-argument Lines passes a null filter, so every line is kept;
 * TextHandler uses that form and then skips its own comment lines.
 */
using System;
using System.Collections;
using System.IO;

namespace Dravevia
{
  public static class TextUtils
  {
    /// <summary>
    /// A null m_Ignore or m_Require list is simply not checked.
    /// </summary>
    public class LineFilter
    {
      public class StartsWith
      {
        public string [] m_Ignore;
        public string [] m_Require;            
      }

      public StartsWith m_StartsWith = new StartsWith();
    };

    public static string[] Lines(string text)
    {
      LineFilter filter = null;
      return Lines(text, filter);
    }

    public static string[] Lines(string text, LineFilter filter)
    {
      ArrayList results = new ArrayList();
      StringReader reader = new StringReader(text);
      // Reading until Peek returns -1 means text ending in a newline gives no extra empty last
      // line, while blank lines in the middle come back as empty strings.
      while (reader.Peek() != -1)
      {
        bool add = true;
        string line = reader.ReadLine();
        if(filter != null)
        {
          if(filter.m_StartsWith.m_Ignore != null)
          {
            foreach(string ignoreStart in filter.m_StartsWith.m_Ignore)
            {
              if(line.StartsWith(ignoreStart))
              {
                add = false;
                break;
              }
            }
          }          
          // Require runs after Ignore and resets add, so a required prefix overrides an ignore
          // match: with Ignore {"//"} and Require {"/"}, the line "//x" is kept.
          if(filter.m_StartsWith.m_Require != null)
          {
            add = false;
            foreach(string requireStart in filter.m_StartsWith.m_Require)
            {
              if(line.StartsWith(requireStart))
              {
                add = true;
                break;
              }
            }
          }
        }

        if(add)
        {
          results.Add(line); 
        }
      }
      return results.ToArray(typeof(string)) as string[];
    }    
  }
};
