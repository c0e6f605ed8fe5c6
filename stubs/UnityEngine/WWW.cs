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
        public bool isDone => true;
        public string text => string.Empty;
        public byte[] bytes => new byte[0];

        // A coroutine yielding on it resumes straight away: the request is already over.
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }

        public void Dispose() { }
    }
}
