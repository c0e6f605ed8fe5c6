// Stand-in for an outside server, on this machine: listens on 127.0.0.1 (a free port when none is given) and
// serves one connection after another until disposed.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public abstract class LocalServer : IDisposable
    {
        readonly TcpListener listener;

        protected LocalServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get; }

        void Accept()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        try { Serve(new StreamReader(stream), new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true }); }
                        catch (IOException) { }  // the client went away
                    }
                }
            }
            catch (SocketException) { }  // disposed
        }

        // Talks with one client; its lines end in CR LF.
        protected abstract void Serve(StreamReader reader, StreamWriter writer);

        public void Dispose() { listener.Stop(); }
    }
}
