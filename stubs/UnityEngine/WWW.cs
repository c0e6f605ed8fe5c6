// Stand-in for Unity's WWW (UnityEngine): there is no network, so every request is done at once with an error.
using System;
using System.Collections;

namespace UnityEngine
{
    public class WWW : IEnumerator, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            error = "Cannot connect to destination host";
        }

        public string url { get; }
        public string error { get; }
        public string text => string.Empty;

        // The request is already over; as in Unity, a coroutine yielding on it resumes on the next frame.
        bool waited;
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() { if (waited) return false; waited = true; return true; }
        void IEnumerator.Reset() { waited = false; }

        public void Dispose() { }
    }
}
