// Stand-in for LanceRing's activation server (activation.example/activate.php), which
// can't be had here. It listens on 127.0.0.1 at the port given on its command line, reads
// the posted fields (purse, email, cpuID, agent) and always refuses activation. LanceRing
// reaches it unchanged through the proxy that Mono takes from the environment:
//   mono LicenceServer.exe 8099 &  http_proxy=http://127.0.0.1:8099 mono LanceRing.exe
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace LicenceServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Licence server stand-in on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    NameValueCollection fields = HttpUtility.ParseQueryString(ReadBody(stream));
                    string answer = "Активация отклонена: оплата с кошелька " + fields["purse"] + " не найдена.";
                    Console.WriteLine("refused purse=" + fields["purse"] + " email=" + fields["email"] + " cpuID=" + fields["cpuID"]);
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        // Reads the request's head, then as many bytes of body as its Content-Length says.
        static string ReadBody(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return "";
                head.Append((char)b);
            }
            int length = 0;
            foreach (string line in head.ToString().Split('\n'))
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(15).Trim());
            byte[] body = new byte[length];
            for (int read = 0; read < length; )
                read += stream.Read(body, read, length - read);
            return Encoding.ASCII.GetString(body);
        }
    }
}
