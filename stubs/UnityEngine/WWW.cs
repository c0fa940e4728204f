// Stand-in for Unity's engine (UnityEngine): WWW, over UnityWebRequest. A fetch is done on the
// frame after it was asked for.
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest request;
        readonly int askedAt;

        public WWW(string url)
        {
            request = new UnityWebRequest(url);
            request.Send();
            askedAt = Engine.frameCount;
        }

        public bool isDone { get { return Engine.frameCount > askedAt; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? request.error : null; } }
        public byte[] bytes { get { return isDone ? request.data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}
