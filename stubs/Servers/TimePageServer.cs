// Stand-in for the internet time page that GetWWWTimeCS.internetTimeUrl reads: an HTTP server whose page, at any
// path, is the current UTC time as text.
using System;
using System.Globalization;
using System.IO;

namespace Servers
{
    public sealed class TimePageServer : LocalServer
    {
        public TimePageServer(int port = 0) : base(port) { }

        public string Url => "http://127.0.0.1:" + Port + "/";

        protected override void Serve(StreamReader reader, StreamWriter writer)
        {
            // The request ends with an empty line.
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            writer.Write("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + time.Length + "\r\nConnection: close\r\n\r\n" + time);
        }
    }
}
