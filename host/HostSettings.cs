/*
 * Holds the host's launch options with their defaults and fills them first from environment
 * variables, then from command-line options, so an option wins when both are given.
 */
using System;
using System.IO;

namespace Host
{
    /// <summary>What the program can be told, as options (--width 768) or environment variables (CC_WIDTH=768).</summary>
    public sealed class HostSettings
    {
        public int width = 1080;
        public int height = 1920;
        public string bundleId = "com.example.wordpuzzle";
        public string version = "1.0";
        public string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordPuzzle");
        /// <summary>
        /// These defaults are file URIs of folders beside the executable, each ending in a slash.
        /// </summary>
        public string dataAddress = new Uri(Path.Combine(AppContext.BaseDirectory, "DataServer") + "/").AbsoluteUri;
        public string moreGamesAddress = new Uri(Path.Combine(AppContext.BaseDirectory, "MoreGames") + "/").AbsoluteUri;

        public static HostSettings Parse(string[] args)
        {
            var s = new HostSettings();
            foreach (string name in new[] { "width", "height", "bundle-id", "version", "data-path", "data-address", "more-games-address" })
            {
                // An option name maps to its variable in capitals with underscores: data-path
                // reads CC_DATA_PATH.
                string value = Environment.GetEnvironmentVariable("CC_" + name.ToUpperInvariant().Replace('-', '_'));
                int i = Array.IndexOf(args, "--" + name);
                // Only the first occurrence counts, and an option given as the last argument has
                // no value, so the environment value stays.
                if (i >= 0 && i + 1 < args.Length) value = args[i + 1];
                if (value != null) s.Set(name, value);
            }
            return s;
        }

        void Set(string name, string value)
        {
            switch (name)
            {
                // A value that is not a whole number makes int.Parse throw FormatException, which
                // stops Parse.
                case "width": width = int.Parse(value); break;
                case "height": height = int.Parse(value); break;
                case "bundle-id": bundleId = value; break;
                case "version": version = value; break;
                case "data-path": dataPath = value; break;
                case "data-address": dataAddress = value; break;
                case "more-games-address": moreGamesAddress = value; break;
            }
        }
    }
}
