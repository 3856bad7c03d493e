// Stand-in for Unity's yield instructions and WWW. The scheduler that resumes coroutines is in
// EngineHost.cs; WWW does a real HTTP GET in the background and is done when the reply is in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame, stamp;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;
        byte[] body;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string error
        {
            get
            {
                if (!isDone) return null;
                if (request.IsFaulted) return request.Exception.GetBaseException().Message;
                return request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode).ToString();
            }
        }

        public byte[] bytes
        {
            get
            {
                if (body == null) body = isDone && error == null ? request.Result.Content.ReadAsByteArrayAsync().Result : new byte[0];
                return body;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture) { texture.data = bytes; }
    }

    public class WWWForm
    {
        readonly Dictionary<string, byte[]> fields = new Dictionary<string, byte[]>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = contents; }
    }
}
