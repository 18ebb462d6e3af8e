/*
 * Checks the mobile exchange layer: a TCP file client and server talking over loopback, and
 * serialization of the exchange object sent between phone and desktop. The server reports through
 * callbacks off the test thread, so each callback adds to a BlockingCollection and the test thread
 * takes items with a timeout through waitFor.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MobileCommonClasses;
using MobileExchangeSchemat;
using Xunit;

namespace ExpensesManager.Tests
{
    public class MobileTests
    {
        /// <summary>
        /// Port 0 lets the system pick a free loopback port; the listener is stopped so the server
        /// under test can bind it.
        /// </summary>
        public static int freePort()
        {
            TcpListener v_listener = new TcpListener(IPAddress.Loopback, 0);
            v_listener.Start();
            int v_port = ((IPEndPoint)v_listener.LocalEndpoint).Port;
            v_listener.Stop();
            return v_port;
        }

        public static T waitFor<T>(BlockingCollection<T> _queue)
        {
            T v_item;
            // Blocks up to 20 seconds and fails the test if nothing arrived.
            Assert.True(_queue.TryTake(out v_item, TimeSpan.FromSeconds(20)));
            return v_item;
        }

        // The server starts listening on its own thread, so the first tries may be refused.
        public static bool connect(TCPFileTransfer.FileClientServer _client, int _port)
        {
            // Up to 100 attempts 50 ms apart, about five seconds in all; the sleep sits in the
            // loop's iterator, so it runs after each failed try.
            for (int i = 0; i < 100; i++, Thread.Sleep(50))
                if (_client.connect("127.0.0.1", _port))
                    return true;
            return false;
        }

        [Fact]
        public void exchangesFilesBothWaysOverTcp()
        {
            int v_port = freePort();
            BlockingCollection<string> v_server_got = new BlockingCollection<string>(), v_client_got = new BlockingCollection<string>(), v_events = new BlockingCollection<string>();
            TCPFileTransfer.FileClientServer v_server = new TCPFileTransfer.FileClientServer();
            // Callbacks only add to the queues read through waitFor.
            v_server.EventFileReceived = ms => v_server_got.Add(Encoding.UTF8.GetString(ms.ToArray()));
            v_server.EventClientConnected = (id, ep) => v_events.Add("connected " + id);
            v_server.EventConnectionClosed = id => v_events.Add("closed " + id);
            v_server.EventFileSent = (id, error) => v_events.Add("sent " + id);
            Assert.True(v_server.listen(v_port));
            // A client that sends nothing and one that resets in the handshake are dropped.
            TcpClient v_silent = null;
            // Retrying here also waits for the server to start listening.
            for (int i = 0; v_silent == null && i < 100; i++, Thread.Sleep(50))
                try { v_silent = new TcpClient("127.0.0.1", v_port); } catch (SocketException) { }
            // A zero linger time makes Close reset the connection after the four bytes are
            // written.
            TcpClient v_reset = new TcpClient("127.0.0.1", v_port) { LingerState = new LingerOption(true, 0) };
            v_reset.GetStream().Write(new byte[4], 0, 4);
            v_reset.Close();
            TCPFileTransfer.FileClientServer v_client = new TCPFileTransfer.FileClientServer();
            v_client.EventFileReceived = ms => v_client_got.Add(Encoding.UTF8.GetString(ms.ToArray()));
            Assert.True(connect(v_client, v_port));
            // The first event is the connection with id 1; the silent and reset clients raise no
            // event ahead of it.
            Assert.Equal("connected 1", waitFor(v_events));

            // sendFile returns 0 while the client cannot send yet, so the loop retries every 10
            // ms.
            while (v_client.sendFile(Encoding.UTF8.GetBytes("from phone")) == 0)
                Thread.Sleep(10);
            Assert.Equal("from phone", waitFor(v_server_got));
            // The server's sendFile returns a non-zero id, and its completion arrives later as a
            // sent event.
            Assert.NotEqual(0u, v_server.sendFile(Encoding.UTF8.GetBytes("from desktop")));
            Assert.Equal("from desktop", waitFor(v_client_got));
            Assert.StartsWith("sent ", waitFor(v_events));

            // Stopping the client makes the server report closed for id 1.
            v_client.stop();
            Assert.Equal("closed 1", waitFor(v_events));
            v_server.stop();
            v_silent.Close();
        }

        [Fact]
        public void serializesExportOperations()
        {
            CExportOperations v_ops = new CExportOperations();
            v_ops.m_persons.Add(new CPerson { PersonID = 2, DisplayName = "Ann" });
            v_ops.m_added_categories.Add(new CCategory { m_id = 100, m_parent = 2, m_category_name = "Juice", m_picture = new byte[] { 1, 2 } });
            v_ops.m_added_transactions.Add(new CTransaction { m_time = new DateTime(2026, 1, 2, 10, 0, 0), m_bank_id = 3, m_buys = { new CTransaction.CBuy { m_id = 100, m_amount = 2, m_price = 1.5f } } });
            v_ops.m_incomes.Add(new CIncome { value = 30, IsTransparent = true });
            MemoryStream v_stream = new MemoryStream();
            CSerializer<CExportOperations>.save(v_ops, v_stream);
            // Reads back from the same stream it was written to.
            CExportOperations v_read = CSerializer<CExportOperations>.load(v_stream);
            Assert.Equal("Ann", v_read.m_persons[0].DisplayName);
            Assert.Equal(new byte[] { 1, 2 }, v_read.m_added_categories[0].m_picture);
            // calcCost of the single buy is 2 * 1.5 = 3.
            Assert.Equal(3f, v_read.m_added_transactions[0].calcCost());
            Assert.Equal(new DateTime(2026, 1, 2, 10, 0, 0), v_read.m_added_transactions[0].m_time);
            Assert.True(v_read.m_incomes[0].IsTransparent);
        }
    }
}
