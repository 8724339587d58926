// Stand-in for the Unity engine's WWW: files are read from disk, nothing is fetched from the network (no engine here).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly int doneFrame;

        public WWW(string url)
        {
            this.url = url;
            bytes = new byte[0];
            string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            bool local = url.StartsWith("file://") || !url.Contains("://");
            if (local)
            {
                if (File.Exists(path)) bytes = File.ReadAllBytes(path);
                else error = "Couldn't open file " + path;
                doneFrame = Time.frameCount;
            }
            else
            {
                // Unlike Unity's WWW, a remote URL is never downloaded here: bytes stay empty, and
                // the request ends one frame later, with an error only when Engine.Offline is set.
                if (Engine.Offline) error = "Cannot resolve destination host";
                doneFrame = Time.frameCount + 1;
            }
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return Time.frameCount >= doneFrame; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void Dispose() { }
    }
}
