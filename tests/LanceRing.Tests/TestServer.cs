// A small HTTP server on 127.0.0.1 for the tests: it answers every request with Page (a proxy
// request too) and keeps what the last request said.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LanceRing.Tests
{
    public sealed class TestServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public volatile string Page;
        public string Headers = "Content-Type: text/html; charset=utf-8\r\n";
        public volatile int Requests;
        public volatile string RequestLine, UserAgent, Body;

        public TestServer(string page = "")
        {
            Page = page;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine(), userAgent = null, line;
                    int length = 0;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("User-Agent:", StringComparison.OrdinalIgnoreCase))
                            userAgent = line.Substring(11).Trim();
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(15).Trim());
                    }
                    char[] body = new char[length];
                    for (int read = 0; read < length; )
                        read += reader.Read(body, read, length - read);
                    RequestLine = requestLine;
                    UserAgent = userAgent;
                    Body = new string(body);
                    Requests++;
                    byte[] content = Encoding.UTF8.GetBytes(Page);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\n" + Headers + "Content-Length: " + content.Length
                        + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
