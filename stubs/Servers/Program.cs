// Starts a stand-in server on this machine until stopped: "time [PORT]" the time page, "mail [PORT] [FOLDER]" the
// mail server writing into FOLDER (default "mail"); without a port it takes a free one.
using System;
using System.Threading;

namespace Servers
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 0;
            LocalServer server = args[0] == "mail" ? new MailServer(args.Length > 2 ? args[2] : "mail", port) : new TimePageServer(port);
            Console.WriteLine(args[0] + " server on 127.0.0.1 port " + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
