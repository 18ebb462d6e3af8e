/*
 * Moves byte buffers between two peers over one TCP connection, using a small worker-thread
 * wrapper. FileClientServer either listens on a port or connects to a server, and runs _listenProc
 * on its own worker. That procedure checks a 16-byte GUID handshake, then starts a CReceiveFiles
 * and a CSendFiles worker on the same NetworkStream. It polls every millisecond until a close is
 * requested, stop is called or either worker ends. Each buffer goes on the wire followed by a
 * single zero byte, and the receiver cuts the incoming bytes at every zero into a new
 * MemoryStream. Callers queue data with sendFile and get results through delegate properties that
 * run on the worker threads, with each object's delegate fields guarded by its m_sync.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Linq;
using System.Collections.Generic;

namespace MobileCommonClasses
{
    public class TCPFileTransfer
    {
        private static void LOG(string _msg)
        {
        }

        /// <summary>
        /// Owns at most one thread at a time, which runs a procedure the caller supplies.
        /// stopThread only sets m_stop_thread and waits, so every procedure given to startThread
        /// must poll that flag and return by itself.
        /// </summary>
        public class CWorkThread
        {
            protected object m_sync = new object();

            ~CWorkThread()
            {
                stopThread();
            }

            public delegate void DThreadProc();
            
            /// <summary>
            /// Cooperative stop flag, set by stopThread and read by the running procedure. It is
            /// volatile so the worker sees the change without taking the lock. It is cleared again
            /// after the join and by startThread.
            /// </summary>
            protected volatile bool m_stop_thread = false;
            private Thread m_thread = null;
            private DThreadProc m_proc_callback = null;

            public delegate void DThreadFinished(Thread _th);
            /// <summary>
            /// Called on the worker thread after the procedure has returned, with the Thread object
            /// that ran it.
            /// </summary>
            private DThreadFinished m_event_thread_finished = null;

            public DThreadFinished EventThreadFinished
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_thread_finished = value;
                    }
                }
            }

            /// <summary>
            /// Any thread already running is stopped and joined first, so a second call replaces
            /// the old procedure rather than running two. A null procedure leaves the object idle.
            /// The thread is created under the lock but started outside it, and the call returns
            /// without waiting for the procedure.
            /// </summary>
            public virtual void startThread(DThreadProc _proc)
            {
                stopThread();

                if (_proc != null)
                {
                    lock (m_sync)
                    {
                        m_proc_callback = _proc;
                        m_stop_thread = false;
                        m_thread = new Thread(_threadProc);
                        m_thread.Name = "TCPFileTransfer.WorkThread";
                    }

                    m_thread.Start();
                }
            }

            /// <summary>
            /// Runs the procedure on the worker, then clears m_thread so isWorking turns false.
            /// Only after that does it call EventThreadFinished, outside the lock, with the thread
            /// that ran.
            /// </summary>
            private void _threadProc()
            {
                if (m_proc_callback != null)
                {
                    m_proc_callback();
                }

                DThreadFinished callback;
                Thread thr;

                lock (m_sync)
                {
                    thr = m_thread;
                    callback = m_event_thread_finished;
                    m_thread = null;
                }

                if (callback != null)
                    callback(thr);
            }

            /// <summary>
            /// True from startThread until the procedure returns or stopThread completes.
            /// </summary>
            public bool isWorking()
            {
                bool retval = false;

                lock (m_sync)
                {
                    retval = (m_thread != null) ? true : false;
                }

                return retval;
            }

            /// <summary>
            /// Blocks for as long as the procedure takes to notice the flag and return. With no
            /// thread running it only resets the state.
            /// </summary>
            public virtual void stopThread()
            {
                Thread t = null;

                lock(m_sync)
                {
                    if (m_thread != null)
                    {
                        t = m_thread;
                        m_stop_thread = true;
                    }
                }

                if (t != null)
                {
                    t.Join(); // because we hope that our thread will be shorter then the application one
                }

                // The reset comes after the join, so a later startThread begins with the flag
                // false and no thread recorded.
                lock (m_sync)
                {
                    m_thread = null;
                    m_stop_thread = false;
                }
            }
        } // end CWorkThread

        /// <summary>
        /// One object works either as a server (listen) or as a client (connect), never both, and
        /// each of those calls stops the previous worker first. In server mode it accepts peers one
        /// after another and serves one connection at a time on its single worker. In client mode
        /// it serves one connection and then the worker ends.
        /// </summary>
        public class FileClientServer : CWorkThread
        {
            /// <summary>
            /// Handshake token. The client writes its 16-byte array form right after connecting,
            /// and the server keeps the peer only if the same 16 bytes arrive. Changing it on one
            /// side breaks the handshake with peers that keep the old value.
            /// </summary>
            public static Guid s_conn_guid = new Guid("{7A23F72B-7FCB-434f-B4A1-DC62A753962B}");
            private TcpListener m_listener = null;
            private TcpClient   m_client   = null;
            private CSendFiles  m_send_files = null;
            private CReceiveFiles m_receive_files = null;
            /// <summary>
            /// Close request read by the connection loop. In server mode it must equal the current
            /// connection id, and in client mode any nonzero value closes the connection. 0 means
            /// no request, and the value is reset to 0 after each connection ends.
            /// </summary>
            private volatile uint m_closeconnection = 0;
            private CReceiveFiles.DEventReceived  m_event_file_received = null;
            public bool IsClientMode { get; set; }

            public CSendFiles.DEventSent EventFileSent
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_file_sent = value;
                    }
                }
            }

            public CReceiveFiles.DEventReceived EventFileReceived
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_file_received = value;
                    }
                }
            }

            /// <summary>
            /// Fired only in server mode, with the id and the remote endpoint of a peer that passed
            /// the handshake.
            /// </summary>
            public delegate void DClientConnected(uint _connectionid, EndPoint _e);
            private CSendFiles.DEventSent           m_event_file_sent=null;
            private DServerStopped                  m_event_server_stopped = null;
            private DClientConnected                m_event_client_connected = null;
            private DConnectionClosed               m_event_connection_closed = null;

            public DClientConnected EventClientConnected
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_client_connected = value;
                    }
                }
            }

            public delegate void DServerStopped();

            public DServerStopped EventServerStopped
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_server_stopped = value;
                    }
                }
            }

            /// <summary>
            /// Fired in both modes when a connection that passed the handshake ends, normally or
            /// through an exception.
            /// </summary>
            public delegate void DConnectionClosed(uint _connectionid);

            public DConnectionClosed EventConnectionClosed
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_connection_closed = value;
                    }
                }
            }

            ~FileClientServer()
            {
                stop();
            }

            /// <summary>
            /// Called on the CReceiveFiles thread for each complete buffer, with the handler copied
            /// under the lock and invoked outside it. The stream arrives positioned at the end of
            /// the written data, so a reader must seek to the start first, as CSerializer.load
            /// does.
            /// </summary>
            private void eventFileReceived(MemoryStream _ms)
            {
                CReceiveFiles.DEventReceived callback;

                lock (m_sync)
                {
                    callback = m_event_file_received;
                }

                if (callback != null)
                {
                    callback(_ms);
                }
            }

            /// <summary>
            /// Incremented before use, so the first connection gets id 1 and 0 can mean no
            /// connection, which the closing code relies on.
            /// </summary>
            uint m_connection_id_generator = 0;

            /// <summary>
            /// Unlike the file events, this handler runs while m_sync is held. Other threads
            /// calling sendFile, closeConnection or a setter wait until it returns.
            /// </summary>
            private void eventConnectionEstablished(uint _connectionid, EndPoint _ep)
            {
                lock (m_sync)
                {
                    if (m_event_client_connected != null)
                    {
                        m_event_client_connected(_connectionid, _ep);
                    }
                }

            }

            /// <summary>
            /// _error is not passed on, so the handler gets only the id. It runs under m_sync, like
            /// eventConnectionEstablished.
            /// </summary>
            private void eventConnectionClosed(uint _connectionid, string _error)
            {
                lock (m_sync)
                {
                    if (m_event_connection_closed != null)
                    {
                        m_event_connection_closed(_connectionid);
                    }
                }
            }

            /// <summary>
            /// Called on the CSendFiles thread once per send attempt. The error is empty on success
            /// and holds the exception text on failure.
            /// </summary>
            private void eventFileSent(uint _fileid, string _error)
            {
                CSendFiles.DEventSent callback;

                lock (m_sync)
                {
                    callback = m_event_file_sent;
                }

                if (callback != null)
                {
                    callback(_fileid, _error);
                }
            }

            /// <summary>
            /// Queues the buffer on the current connection's sender and returns its id, or 0 if no
            /// connection has passed the handshake. Ids count from 1 per connection, so the same id
            /// can come back on a later connection. The buffer must not contain a zero byte,
            /// because the receiver treats every zero as an end of buffer: [1,0,2] arrives as two
            /// buffers, [1] and [2].
            /// </summary>
            public uint sendFile(byte[] _buf)
            {
                uint retval = 0;

                lock (m_sync)
                {
                    if (m_send_files != null)
                    {
                        retval = m_send_files.addFile(_buf);
                    }
                }

                return retval;
            }

            /// <summary>
            /// Only records the request and does not wait. The connection loop closes once every
            /// queued buffer has been sent and ItemsToSend reaches 0. Passing 0 clears a pending
            /// request.
            /// </summary>
            public void closeConnection(uint _connectionid)
            {
                lock (m_sync)
                {
                    m_closeconnection = _connectionid;
                }
            }

            /// <summary>
            /// Body of the FileClientServer worker in both modes; a null m_listener is what marks
            /// client mode throughout.
            /// </summary>
            private void _listenProc()
            {
                uint connectionid = 0;

                // An exception that reaches the outer catch ends the worker, and in client mode
                // that covers every exception, because the inner handler only filters for server
                // mode. The finally block then reports an assigned id as closed and releases the
                // listener or the client.
                try
                {
                    if (m_listener != null)
                        m_listener.Start();

                    while (!m_stop_thread)
                    {
                        TcpClient client = null;

                        // Server mode checks Pending instead of blocking in an accept, so the loop
                        // sees m_stop_thread every millisecond. Client mode goes in at once with
                        // the already connected m_client.
                        if ((m_listener == null && m_client != null) ||
                            (m_listener != null && m_listener.Pending()))
                        {
                            if (m_listener != null)
                            {
                                client = m_listener.AcceptTcpClient();
                                client.NoDelay = true;
                            }
                            else
                            {
                                client = m_client;
                            }

                            try
                            {
                            NetworkStream stream = client.GetStream();

                            // check guid
                            Guid conn_guid = new Guid();
                            byte[] buf = new byte[16];

                            if (m_listener == null)
                            {
                                buf = s_conn_guid.ToByteArray();
                                stream.Write(buf, 0, buf.Length);
                            }
                            else
                            {
                                // A client that sends nothing is given up after a while, and the
                                // 16 bytes may come in more than one piece.
                                stream.ReadTimeout = 5000;
                                // The loop ends when 16 bytes are in, or when Read returns 0
                                // because the peer closed. If a peer sends 10 bytes and closes,
                                // read stops at 10, bytes 10 to 15 stay zero and the comparison
                                // below fails. A timeout throws, which the server-mode catch
                                // handles.
                                for (int read = 0, got = 1; read < buf.Length && got > 0; read += got)
                                    got = stream.Read(buf, read, buf.Length - read);
                                stream.ReadTimeout = Timeout.Infinite;
                            }


                            // In client mode buf holds this side's own token, so the comparison
                            // always succeeds there.
                            conn_guid = new Guid(buf);
                            


                            if (conn_guid.CompareTo(s_conn_guid) == 0)
                            {
                                connectionid = ++m_connection_id_generator;

                                if (client != null && m_listener != null)
                                    eventConnectionEstablished(connectionid, client.Client.RemoteEndPoint);

                                // start receiving thread
                                CReceiveFiles rfile = new CReceiveFiles(stream);
                                // The receive handler is set before the thread starts, so no
                                // buffer arrives without a handler.
                                rfile.EventReceived = new CReceiveFiles.DEventReceived(this.eventFileReceived);
                                rfile.startThread();

                                // start sending thread
                                CSendFiles sfile = new CSendFiles(stream); sfile.startThread();
                                // Setting this after startThread is harmless because sendFile
                                // cannot reach the sender until it is published below, so its
                                // queue is still empty.
                                sfile.EventFileSent = new CSendFiles.DEventSent(this.eventFileSent);

                                // Publishing both workers here is what makes sendFile start
                                // accepting buffers.
                                lock (m_sync)
                                {
                                    m_receive_files = rfile;
                                    m_send_files = sfile;
                                }

                                // Ends on a close request once the send queue is empty, on stop,
                                // or when either worker's procedure returns, for example when the
                                // receiver reads 0 bytes because the peer closed.
                                while (true)
                                {
                                    Thread.Sleep(1);

                                    lock (m_sync)
                                    {
                                        if ((m_closeconnection == connectionid && m_listener != null) ||
                                            (m_closeconnection > 0 && m_listener == null))
                                        {
                                            if (sfile.ItemsToSend == 0)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if (m_stop_thread || !rfile.isWorking() || !sfile.isWorking()) break;
                                }

                                LOG("stop threads");
                                // Cleared so that an old request does not close the next
                                // connection at once.
                                m_closeconnection = 0;
                                rfile.stopThread(); rfile = null;
                                sfile.stopThread(); sfile = null;

                                
                                // Once unpublished, sendFile returns 0 again until the next
                                // handshake.
                                lock (m_sync)
                                {
                                    m_send_files = null;
                                    m_receive_files = null;
                                }

                                if (client != null)
                                {
                                    Thread.Sleep(1000);
                                    client.Client.Shutdown(SocketShutdown.Send);
                                }

                                stream.Close();

                                if (client != null)
                                {
                                    client.Close();
                                    eventConnectionClosed(connectionid, "");
                                    connectionid = 0;
                                }

                                if (m_listener == null)
                                    break; // only one connection
                            }
                            else
                                client.Close();
                            }
                            catch (Exception) when (m_listener != null)
                            {
                                // A client that fails is closed, and the server goes on listening.
                                client.Close();
                                // The closed event fires only for a peer that passed the
                                // handshake. A mismatched or timed-out handshake just closes the
                                // client.
                                if (connectionid > 0)
                                    eventConnectionClosed(connectionid, "");
                                connectionid = 0;
                            }
                        }

                        // Keeps the Pending poll from spinning while no peer is waiting.
                        Thread.Sleep(1);
                    }
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        // connectionid is nonzero here only if an exception escaped after the
                        // handshake, because the normal path sets it back to 0.
                        if (connectionid > 0)
                        {
                            lock (m_sync)
                            {
                                eventConnectionClosed(connectionid, "");
                                connectionid = 0;
                            }
                        }

                        if (m_listener != null)
                        {
                            // Only in server mode is the listener stopped and EventServerStopped
                            // fired, under m_sync.
                            m_listener.Stop();

                            lock (m_sync)
                            {
                                if (m_event_server_stopped != null)
                                {
                                    m_event_server_stopped();
                                }
                            }
                        }
                        else
                        {
                            lock (m_sync)
                            {
                                // Client mode closes m_client here even when the normal path has
                                // already closed it.
                                m_client.Close();
                            }
                        }

                        // Both workers are stopped here as well, in case an exception left them
                        // running.
                        if (m_send_files != null)
                        {
                            m_send_files.stopThread();
                        }

                        if (m_receive_files != null)
                        {
                            m_receive_files.stopThread();
                        }

                    }
                    catch (System.Exception)
                    {
                    }

                    m_listener = null;

                    lock (m_sync)
                    {
                        m_receive_files = null;
                        m_send_files = null;
                    }
                }
            }

            /// <summary>
            /// Stops any previous worker, then creates the listener and starts _listenProc. The
            /// port is bound on the worker, so a port that cannot be opened does not make this
            /// return false. It returns false only if creating the listener or the thread throws,
            /// for example for a port outside 0 to 65535.
            /// </summary>
            public bool listen(int _port)
            {
                bool retval = true;

                try
                {
                    stop();

                    IsClientMode = false;
                    closeConnection(0);

                    m_listener = new TcpListener(IPAddress.Any, _port);

                    startThread(_listenProc);
                }
                catch
                {
                    retval = false;
                }

                return retval;
            }

            /// <summary>
            /// The TcpClient constructor connects synchronously, so this blocks until the
            /// connection is made or fails. False means no worker was started. The handshake runs
            /// later, on the worker.
            /// </summary>
            public bool connect(string _server, int _port)
            {
                stop();

                closeConnection(0);

                IsClientMode = true;

                bool retval = false;

                try
                {
                    m_client = new TcpClient(_server, _port);
                    startThread(_listenProc);
                    retval = true;
                }
                catch (System.Exception)
                {
                    retval = false;
                }

                return retval;
            }

            public void stop()
            {
                stopThread();
            }

            /// <summary>
            /// Sends queued buffers in order on one stream, each followed by a single zero byte. A
            /// buffer stays at the head of the queue until both writes succeed. After a failed
            /// attempt the same buffer is tried again on the next pass, and EventFileSent fires
            /// once per attempt.
            /// </summary>
            public class CSendFiles : CWorkThread
            {
                /// <summary>
                /// Last id handed out; the first buffer gets 1.
                /// </summary>
                private uint m_fileid_pool = 0;

                private class CFileInfo
                {
                    public byte[] m_buf = null; public uint m_id = 0;

                    public CFileInfo(byte[] _buf, uint _id)
                    {
                        m_buf = _buf;
                        m_id = _id;
                    }
                };

                /// <summary>
                /// Guarded by locking the list itself, not m_sync.
                /// </summary>
                private List<CFileInfo> m_sending_queue = new List<CFileInfo>();

                private NetworkStream m_network_stream = null;

                public delegate void DEventSent(uint _fileid, string _error_reason);

                private DEventSent m_event_file_sent = null;

                public DEventSent EventFileSent
                {
                    set
                    {
                        lock (m_sync)
                        {
                            m_event_file_sent = value;
                        }
                    }
                }

                /// <summary>
                /// Also counts the buffer being sent, since it is removed only after success. The
                /// connection loop waits for 0 before it honours a close.
                /// </summary>
                public int ItemsToSend
                {
                    get
                    {
                        int retval = 0;

                        lock (m_sending_queue)
                        {
                            retval = m_sending_queue.Count;
                        }

                        return retval;
                    }
                }

                ~CSendFiles()
                {
                    stopThread();
                }

                public CSendFiles(NetworkStream _ns)
                {
                    m_network_stream = _ns;
                }

                public void startThread()
                {
                    base.startThread(_threadProc);
                }

                /// <summary>
                /// The id is assigned under the same lock as the enqueue, so concurrent callers get
                /// distinct ids in queue order.
                /// </summary>
                public uint addFile(byte[] _buf)
                {
                    uint fileid = 0;

                    lock (m_sending_queue)
                    {
                        m_sending_queue.Add(new CFileInfo(_buf, ++m_fileid_pool));
                        fileid = m_fileid_pool;
                    }

                    return fileid;
                }

                /// <summary>
                /// Starts an asynchronous write and polls its wait handle every millisecond, so a
                /// stop request can end the wait. If the stop comes first, EndWrite is not called
                /// and it throws with the text Send Error. Any exception is rethrown as a plain
                /// Exception carrying only its message.
                /// </summary>
                private void sendBuffer(byte[] _b)
                {
                    bool ret = false;
                    bool ok = false;
                    string errmsg = "Send Error";

                    try
                    {
                        IAsyncResult ar = m_network_stream.BeginWrite(_b, 0, _b.Length, null, null);

                        // wait for completion
                        while (!ok && !m_stop_thread)
                        {
                            ok = ar.AsyncWaitHandle.WaitOne(1, false);
                        }

                        if (ok)
                        {
                            m_network_stream.EndWrite(ar);
                            ret = true;
                        }
                    }
                    catch (System.Exception e1)
                    {
                        errmsg = e1.Message;
                    }

                    if (!ret) throw new System.Exception(errmsg);
                }

                private void _threadProc()
                {
                    // The one-byte terminator the receiver splits on.
                    byte[] b=new byte[1];
                    b[0]=0;

                    while (!m_stop_thread)
                    {
                        CFileInfo fi = null;

                        lock (m_sending_queue)
                        {
                            if (m_sending_queue.Count > 0)
                            {
                                // Peeked, not removed, so ItemsToSend stays nonzero while the
                                // buffer is on the wire.
                                fi = m_sending_queue.ElementAt<CFileInfo>(0);
                            }
                        }

                        if (fi != null)
                        {
                            string error = "";

                            try
                            {
                                sendBuffer(fi.m_buf);
                                LOG("send1");
                                sendBuffer(b);
                                LOG("send2");

                                // remove only in case of success
                                lock (m_sending_queue)
                                {
                                    m_sending_queue.RemoveAt(0);
                                }
                            }
                            catch (System.Exception e1)
                            {
                                LOG("Exception");
                                error = e1.ToString();
                            }
                            finally
                            {
                                DEventSent callback = null;

                                lock (m_sync)
                                {
                                    callback = m_event_file_sent;
                                }
                                LOG("sent file");
                                if (callback != null)
                                {
                                    // An empty error means both the buffer and its terminator were
                                    // written.
                                    callback(fi.m_id, error);
                                }
                            }
                        }
                        
                        Thread.Sleep(1);
                    }
                }
            } // end CSendFiles

            /// <summary>
            /// Reads the stream in 1024-byte chunks and splits it on zero bytes into MemoryStreams,
            /// one per buffer sent by the peer's CSendFiles. Its procedure returns when a read
            /// yields no bytes or fails, and the connection loop sees that through isWorking.
            /// </summary>
            public class CReceiveFiles : CWorkThread
            {
                public delegate void DEventReceived(System.IO.MemoryStream _file);

                private DEventReceived m_event_received_callback = null;

                public DEventReceived EventReceived
                {
                    get
                    {
                        DEventReceived retval = null;

                        lock (m_sync)
                        {
                            retval = m_event_received_callback;
                        }

                        return retval;
                    }
                    set
                    {
                        lock (m_sync)
                        {
                            m_event_received_callback = value;
                        }
                    }
                }

                private NetworkStream m_net_stream = null;

                public CReceiveFiles(NetworkStream _ns)
                {
                    m_net_stream = _ns;
                }

                ~CReceiveFiles()
                {
                    stopThread();
                }

                public void startThread()
                {
                    base.startThread(_loadFilesThread);
                }

                // load files
                private void _loadFilesThread()
                {
                    byte[] buff = new byte[1024];
                    int bytes_read = 0;
                    // Holds the current buffer across chunks, so a buffer longer than 1024 bytes
                    // keeps growing this stream until its zero arrives.
                    System.IO.MemoryStream file = new MemoryStream(1024 * 1024); // 1 MB

                    bool client_logout = false;

                    while (!m_stop_thread && !client_logout)
                    {
                        bytes_read = 0;

                        if (m_net_stream.CanRead)
                        {
                            // Same polling as sendBuffer: a stop request ends the wait with
                            // bytes_read still 0.
                            IAsyncResult ar = m_net_stream.BeginRead(buff, 0, buff.Length, null, null);

                            try
                            {
                                bool ok = false;
                                do
                                {
                                    ok = ar.AsyncWaitHandle.WaitOne(1, false);
                                } while (!ok && !m_stop_thread);

                                if (ok)
                                {
                                    bytes_read = m_net_stream.EndRead(ar);
                                }
                            }
                            catch (System.Exception)
                            {
                            }

                            // 0 bytes means the peer closed, the read threw, or a stop ended the
                            // wait, and each of these ends the loop.
                            client_logout = (bytes_read > 0)?false:true;
                            if (bytes_read > 0)
                            {
                                if (m_stop_thread) return;

                                int fillstart = 0;

                                // For a chunk A B 0 C of 4 bytes: at i=2 the zero writes A B,
                                // fires the event and starts a new stream. At i=3, the last byte,
                                // len = 3-3+1 = 1 writes C, which then carries over into the next
                                // chunk.
                                for (int i = 0; i < bytes_read; i++)
                                {
                                    bool currb = buff[i] == 0;
                                    bool lastb = (i == (bytes_read - 1));

                                    if (currb || lastb)
                                    {
                                        int len = i - fillstart;

                                        // At a zero the zero itself is left out. At a last byte
                                        // that is not zero, that byte is included.
                                        if (lastb && !currb)
                                            len++;
                                        
                                        if (len > 0)
                                        {
                                            file.Write(buff, fillstart, len);
                                        }

                                        fillstart = i+1; // we don't want to write double 

                                        if (currb)
                                        {
                                            DEventReceived event_callback;

                                            lock (m_sync)
                                            {
                                                event_callback = EventReceived;
                                            }

                                            // Two zeros in a row deliver an empty stream, which is
                                            // how an empty buffer from sendFile arrives. The
                                            // handler keeps the stream, because a new one replaces
                                            // it here.
                                            if (event_callback != null)
                                                event_callback(file);

                                            file = new System.IO.MemoryStream(100 * 1024); // 100 KB
                                        }
                                    }
                                }
                            }
                            
                        }

                        Thread.Sleep(1);
                    }
                }
            }
        } // end FileClientServer
    } // end TCPFileTransfer
} // end namespace
