// Stand-in for the phone app: the other end of the Data exchange view, on MobileCommonClasses.
// Usage: mono MobileClient.exe HOST PORT PASSWORD [OPERATIONS.xml]
// It authorizes, prints the answer and the initial data it receives (counts and names), then sends
// the operations file (a CExportOperations document) when one is given and prints the answer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MobileCommonClasses;
using MobileExchangeSchemat;

namespace MobileClient
{
    public static class Program
    {
        public static int Main(string[] _args)
        {
            if (_args.Length < 3)
            {
                Console.WriteLine("Usage: MobileClient HOST PORT PASSWORD [OPERATIONS.xml]");
                return 2;
            }
            string v_output;
            bool v_ok = run(_args[0], int.Parse(_args[1]), _args[2], _args.Length > 3 ? _args[3] : null, out v_output);
            Console.Write(v_output);
            return v_ok ? 0 : 1;
        }

        // The whole exchange; _output gets what the phone shows. True when every answer was a success.
        public static bool run(string _host, int _port, string _password, string _operations, out string _output)
        {
            StringBuilder v_out = new StringBuilder();
            BlockingCollection<byte[]> v_received = new BlockingCollection<byte[]>();
            TCPFileTransfer.FileClientServer v_client = new TCPFileTransfer.FileClientServer();
            v_client.EventFileReceived = ms => v_received.Add(ms.ToArray());
            bool v_ok = false;
            for (int i = 0; i < 50 && !(v_ok = v_client.connect(_host, _port)); i++)
                Thread.Sleep(100);
            if (v_ok)
            {
                v_ok = _send(v_client, new CAuthorize { m_username = "phone", m_password = _password, m_guid = Guid.NewGuid() }) && _answer(v_received, "Authorization", v_out);
                if (v_ok)
                {
                    CExpensesInitialData v_data = CSerializer<CExpensesInitialData>.load(new MemoryStream(_next(v_received)));
                    v_out.AppendLine("Bank accounts: " + v_data.m_accounts.Count + " " + string.Join(", ", v_data.m_accounts.Select(a => a.DisplayName)));
                    v_out.AppendLine("Persons: " + v_data.m_persons.Count + " " + string.Join(", ", v_data.m_persons.Select(p => p.DisplayName)));
                    v_out.AppendLine("Categories: " + v_data.ExportCategories.m_categories.Count + " " + string.Join(", ", v_data.ExportCategories.m_categories.Select(c => c.m_category_name)));
                }
                if (v_ok && _operations != null)
                    v_ok = v_client.sendFile(File.ReadAllBytes(_operations)) != 0 && _answer(v_received, "Operations", v_out);
                v_client.stop();
            }
            else
                v_out.AppendLine("Cannot connect to " + _host + ":" + _port);
            _output = v_out.ToString();
            return v_ok;
        }

        static bool _send<T>(TCPFileTransfer.FileClientServer _client, T _obj) where T : class
        {
            MemoryStream v_stream = new MemoryStream();
            CSerializer<T>.save(_obj, v_stream);
            for (int i = 0; i < 100; i++, Thread.Sleep(50))
                if (_client.sendFile(v_stream.ToArray()) != 0)
                    return true;
            return false;
        }

        static byte[] _next(BlockingCollection<byte[]> _received)
        {
            byte[] v_file;
            if (!_received.TryTake(out v_file, TimeSpan.FromSeconds(30)))
                throw new TimeoutException("No answer from the desktop");
            return v_file;
        }

        static bool _answer(BlockingCollection<byte[]> _received, string _what, StringBuilder _out)
        {
            COperationResponse v_response = CSerializer<COperationResponse>.load(new MemoryStream(_next(_received)));
            _out.AppendLine(_what + ": " + (v_response.m_success ? "success" : "refused (" + v_response.m_error_info + ")"));
            return v_response.m_success;
        }
    }
}
