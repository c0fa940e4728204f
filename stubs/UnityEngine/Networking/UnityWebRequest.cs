// Stand-in for Unity's engine (UnityEngine.Networking): web requests. This machine has no network,
// so only file:// addresses answer; the makers' servers are folders whose address is a setting.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public sealed class UnityWebRequest
    {
        public string url { get; }
        public byte[] data { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url) { this.url = url; }

        public void Send()
        {
            try
            {
                Uri uri = new Uri(url);
                if (!uri.IsFile) throw new IOException("Cannot resolve destination host");
                data = File.ReadAllBytes(uri.LocalPath);
            }
            catch (Exception e)
            {
                data = new byte[0];
                error = e is FileNotFoundException || e is DirectoryNotFoundException ? "404 Not Found" : e.Message;
            }
        }
    }
}
