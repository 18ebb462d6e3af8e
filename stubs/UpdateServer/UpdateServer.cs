// Stand-in for the program's update site. Usage: mono UpdateServer.exe VERSION PORT
// Answers on 127.0.0.1:PORT an HTTP GET of any .../checkupdates/version.xml (also sent as a proxy
// request, http_proxy=http://127.0.0.1:PORT) with <actual_version>VERSION</actual_version>; any
// other path gets 404. It serves until it is stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public static class Program
    {
        public static void Main(string[] _args)
        {
            TcpListener v_listener = new TcpListener(IPAddress.Loopback, int.Parse(_args[1]));
            v_listener.Start();
            Console.WriteLine("Serving version " + _args[0] + " on 127.0.0.1:" + _args[1]);
            while (true)
            {
                TcpClient v_client = v_listener.AcceptTcpClient();
                new Thread(() => _answer(v_client, _args[0])).Start();
            }
        }

        static void _answer(TcpClient _client, string _version)
        {
            using (_client)
            using (NetworkStream v_stream = _client.GetStream())
            {
                StreamReader v_reader = new StreamReader(v_stream, Encoding.ASCII);
                string v_request = v_reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(v_reader.ReadLine()))
                {
                }
                string[] v_parts = v_request.Split(' ');
                bool v_found = v_parts.Length > 1 && v_parts[0] == "GET" && v_parts[1].EndsWith("/checkupdates/version.xml", StringComparison.Ordinal);
                string v_body = v_found ? "<?xml version=\"1.0\"?><actual_version>" + _version + "</actual_version>" : "Not found";
                byte[] v_bytes = Encoding.UTF8.GetBytes(v_body);
                string v_head = (v_found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: text/xml\r\nContent-Length: " + v_bytes.Length + "\r\nConnection: close\r\n\r\n";
                byte[] v_head_bytes = Encoding.ASCII.GetBytes(v_head);
                v_stream.Write(v_head_bytes, 0, v_head_bytes.Length);
                v_stream.Write(v_bytes, 0, v_bytes.Length);
                Console.WriteLine(v_request + (v_found ? " -> " + _version : " -> 404"));
            }
        }
    }
}
