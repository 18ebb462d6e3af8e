/*
 * Fetches a version document from a fixed list of URLs, one after another, and keeps the first
 * readable actual_version element as a four-part version. checkLatestVersion does the whole search
 * on the calling thread. checkLatestVersionAsynch runs the same search on a worker thread and
 * raises EventNotify there, but only when a version was parsed. interrupt wakes that worker from
 * its polling sleeps so it gives up, then waits for it to end. ActualVersion hands out a copy of
 * whatever version was last stored.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using System.IO;

namespace CommonClasses
{
    public class CheckForUpdates
    {
        public class CVersion
        {
            int[] m_values = new int[4];
            public CVersion()
            {
            }
            /// <summary>
            /// Copies the four parts one by one, so the new instance shares no array with the
            /// source.
            /// </summary>
            public CVersion(CVersion _v)
            {
                for(int i=0; i < m_values.Length; ++i)
                {
                    m_values[i] = _v.m_values[i];
                }
            }
            /// <summary>
            /// System.Version rejects negative parts, so a negative value parsed by loadFromString
            /// makes this throw.
            /// </summary>
            public Version getAsSystemVersion()
            {
                return new Version(m_values[0],m_values[1],m_values[2],m_values[3]);
            }
            public bool loadFromString(String _str)
            {
                string[] strvalues = _str.Split('.');
                int[] values = new int[4];
                if (strvalues == null || strvalues.Length != m_values.Length)
                    return false;
                for(int i=0; i<strvalues.Length;++i)
                {
                    
                    if(int.TryParse(strvalues[i],out values[i]) == false)
                        return false;
                }

                // Replaces the array only after all four parts have parsed, so a failed load never
                // leaves a half-updated version.
                m_values = values;

                return true;
            }

            /// <summary>
            /// Uses the value operator != rather than references, so this is false only when all
            /// four parts are zero.
            /// </summary>
            public bool isValid()
            {
                return this != new CVersion();
            }

            public override String ToString()
            {
                String ret = "";
                for (int i = 0; i < m_values.Length; ++i )
                {
                    ret += m_values[i].ToString();
                    if (i < m_values.Length - 1)
                        ret += ".";
                }

                return ret;
            }

            public static bool operator <(CVersion _version, CVersion _version2)
            {
                bool ret = false;

                for (int i = 0; i < _version.m_values.Length; ++i)
                {
                    if (_version.m_values[i] != _version2.m_values[i])
                    {
                        ret = _version.m_values[i] < _version2.m_values[i];
                        break;
                    }
                }

                return ret;
            }

            /// <summary>
            /// Same rule as &lt;: the first part that differs decides.
            /// </summary>
            public static bool operator >(CVersion _version, CVersion _version2)
            {
                // Stays false when all four parts match, so equal versions are neither greater nor
                // smaller.
                bool ret = false;

                for (int i = 0; i < _version.m_values.Length; ++i)
                {
                    if (_version.m_values[i] != _version2.m_values[i])
                    {
                        ret = _version.m_values[i] > _version2.m_values[i];
                        break;
                    }
                }

                return ret;
            }

            /// <summary>
            /// Compares all four parts by value. Both operands are dereferenced, so neither may be
            /// null.
            /// </summary>
            public static bool operator ==(CVersion _version, CVersion _version2)
            {
                bool ret = true;

                for (int i = 0; i < _version.m_values.Length; ++i)
                {
                    if (_version.m_values[i] != _version2.m_values[i])
                    {
                        ret = false;
                        break;
                    }
                }

                return ret;
            }

            /// <summary>
            /// Equals and GetHashCode keep the base reference behaviour; only the operators compare
            /// parts.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public static bool operator !=(CVersion _version, CVersion _version2)
            {
                return !(_version == _version2);
            }

            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// The worker started by checkLatestVersionAsynch. It is replaced only after the previous
        /// one has finished.
        /// </summary>
        Thread m_working_thread;

        public event DNotify EventNotify;

        CVersion m_version = new CVersion();

        object m_mutex = new object();

        public CheckForUpdates()
        {
        }

        public void interrupt()
        {
            try
            {
                if (m_working_thread != null)
                {
                    // Interrupt raises ThreadInterruptedException inside the worker's Thread.Sleep
                    // polling, which checkLatestVersion turns into a false result. Join then
                    // blocks until the worker has returned.
                    m_working_thread.Interrupt();
                    m_working_thread.Join();
                }
            }
            catch (System.Exception _e)
            {

            }
        }



        string readVersionFromXml(String _xml)
        {
            // DTDs are ignored and no resolver is set, so the document cannot pull in outside
            // resources while it is parsed.
            System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(new StringReader(_xml));
            xmlReader.DtdProcessing = DtdProcessing.Ignore;
            xmlReader.XmlResolver = null;

            string version = "";

            while(xmlReader.Read())
            {
                try
                {
                    // ReadElementString throws unless the reader is on an actual_version element
                    // whose content it can read. The catch moves on to the next node, and the loop
                    // stops at the first match. With no match, "" is returned.
                    version = xmlReader.ReadElementString("actual_version");
                }
                catch(Exception _e)
                {
                    continue;
                }

                break;
            }

            return version;
        }

        protected bool waitForEndWebClientRequest(WebClient _wc)
        {
            // Polls once per millisecond, so the loop only ends when the request is no longer busy
            // and the method always returns true.
            while(_wc.IsBusy) 
                Thread.Sleep(1);

            return _wc.IsBusy == false;
        }

        protected void _checkLatestVersion()
        {
            // Entry point of the worker thread, so EventNotify subscribers run on that thread, not
            // on the caller's.
            bool ret = checkLatestVersion();
            if (ret && EventNotify != null)
                EventNotify(this);
        }

        static string[] s_urls ={
                "http://expenses.example/checkupdates/version.xml",
                "http://expensesmanager.example/checkupdates/version.xml",
                "http://expensesmanager.mirror.example/checkupdates/version.xml",
                "http://expenses.mirror.example/checkupdates/version.xml"
                                };

        public bool checkLatestVersion()
        {
            // One WebClient is reused for every URL, and each download finishes before the next
            // one starts.
            WebClient wc = new WebClient();

            for(int i=0; i < s_urls.Length ;++i)
            {
                string url = s_urls[i];

                try
                {
                    string result = "";

                    // Each URL gets its own D, so a late handler cannot hand over a result from an
                    // earlier URL.
                    D d = new D();
                    wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(d.proc);
                    wc.DownloadStringAsync(new Uri(url));
                    waitForEndWebClientRequest(wc);
                    // The completed handler can run after IsBusy has turned false.
                    while (!d.m_done)
                        Thread.Sleep(1);
                    result = d.m_str;
                    // A new delegate with the same target and method compares equal, so this
                    // detaches the handler added above.
                    wc.DownloadStringCompleted -= new DownloadStringCompletedEventHandler(d.proc);
                    
                    // A failed or cancelled download leaves m_str null, and the loop moves on to
                    // the next URL.
                    if (result != null && result.Length > 0)
                    {
                        string version = readVersionFromXml(result);
                        if (version.Length != 0 && m_version.loadFromString(version))
                            return true;
                    }
                }
                catch (ThreadInterruptedException _te)
                {
                    // An interrupt ends the whole search at once, without trying the remaining
                    // URLs.
                    return false;
                }
                catch (System.Exception _e)
                {
                }
            }

            return false;
        }

        public void checkLatestVersionAsynch()
        {
            // Calls made while a worker is still running are ignored, so only one search runs at a
            // time.
            if (m_working_thread == null || m_working_thread.IsAlive == false)
            {
                m_working_thread = new Thread(_checkLatestVersion);

                m_working_thread.Start();
            }
        }

        private class D
        {
            public String m_str;
            /// <summary>
            /// volatile so that the polling loop in checkLatestVersion sees the flag written by the
            /// completion handler.
            /// </summary>
            public volatile bool m_done;
            public void proc(Object _o, DownloadStringCompletedEventArgs _arg)
            {
                if (_arg.Cancelled == false && _arg.Error == null)
                {
                    m_str = _arg.Result;
                }
                // Set even on error or cancel, so the waiting loop always ends.
                m_done = true;
            }
        }

        public delegate void DNotify(Object _ob);

        public CVersion ActualVersion
        {
            get {
                // Returns a copy, so callers cannot change the stored version.
                return new CVersion(m_version);
            }
        }
    }
}
