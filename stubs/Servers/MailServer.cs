// Stand-in for the mail server that SendEmail_Gmail sends the tester e-mail to: an SMTP server that takes every
// sender and recipient and writes each message, as it arrived, to a new .eml file in its folder.
using System;
using System.IO;
using System.Text;

namespace Servers
{
    public sealed class MailServer : LocalServer
    {
        readonly string folder;

        public MailServer(string folder, int port = 0) : base(port)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        protected override void Serve(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("220 localhost ready");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string command = line.Split(' ')[0].ToUpperInvariant();
                if (command == "QUIT")
                {
                    writer.WriteLine("221 bye");
                    return;
                }
                if (command != "DATA")
                {
                    writer.WriteLine("250 ok");
                    continue;
                }
                writer.WriteLine("354 end with a line holding only a dot");
                // A line of the message that starts with a dot came with one more.
                StringBuilder message = new StringBuilder();
                while ((line = reader.ReadLine()) != null && line != ".")
                    message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                File.WriteAllText(Path.Combine(folder, DateTime.UtcNow.Ticks + ".eml"), message.ToString());
                writer.WriteLine("250 written");
            }
        }
    }
}
