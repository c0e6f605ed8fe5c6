// Stand-in for Unity's WWW (UnityEngine): a real HTTP GET of the url, done at once; a failed request holds its error.
using System;
using System.Collections;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : IEnumerator, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        public WWW(string url)
        {
            this.url = url;
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception e) { error = e.Message; }
        }

        public string url { get; }
        public string error { get; }
        public string text { get; } = string.Empty;

        // The request is already over; as in Unity, a coroutine yielding on it resumes on the next frame.
        bool waited;
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() { if (waited) return false; waited = true; return true; }
        void IEnumerator.Reset() { waited = false; }

        public void Dispose() { }
    }
}
