/*
 * Keeps the application's settings in one nested CCfg object that XmlSerializer writes to and
 * reads from config.xml under the user's application-data folder. The constructor fixes that path,
 * creating its folder if needed, and also computes the path of an older file that loadOldCfg
 * reads. Both load paths go through _load, which deserializes a fresh CCfg and copies its fields
 * into the existing one, so the paths set by the constructor survive a load. Profiles are kept by
 * user name, and CurrentUser only accepts names that already exist. Available UI languages are
 * enumerated on a background thread started at construction and awaited on first request.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Web.Security;

namespace CommonClasses
{
    [Serializable]
    public class AppConfiguration : ISerializable
    {
        #region Classes

        /// <summary>
        /// One user's profile: name, database path and password hash. UserPassword stores a SHA-1
        /// hash of a non-empty password, while an empty one is stored as empty and means "no
        /// password".
        /// </summary>
        [Serializable]
        public class CProfile : ISerializable
        {
            private string m_user_name = string.Empty;
            private string m_password = string.Empty;
            private string m_database_path = string.Empty;

            public CProfile()
            {
            }

            /// <summary>
            /// Copy constructor, used by CProfiles.addProfile so the collection holds its own
            /// instance rather than the caller's.
            /// </summary>
            public CProfile(CProfile _prf)
            {
                this.m_user_name = _prf.m_user_name;
                this.m_password = _prf.m_password;
                this.m_database_path = _prf.m_database_path;
            }

            public string UserName
            {
                get { return m_user_name; }
                set { m_user_name = value; }
            }      

            public string DatabasePath
            {
                get { return m_database_path; }
                set { m_database_path = value; }
            }

            /// <summary>
            /// Write-only, so XmlSerializer skips it; the hash reaches the file through
            /// PasswordHash instead.
            /// </summary>
            public string UserPassword
            {
                set
                {
                    if (value.Length != 0)
                    {
                        m_password = FormsAuthentication.HashPasswordForStoringInConfigFile(value, "sha1");
                    }
                    else
                    {
                        m_password = value;
                    }
                }
            }

            /// <summary>
            /// The stored hash, so that the configuration file keeps it.
            /// </summary>
            [XmlElement("Password")]
            public string PasswordHash
            {
                get { return m_password; }
                set { m_password = value; }
            }

            /// <summary>
            /// Hashes the candidate the same way and compares it with the stored hash. An empty
            /// candidate matches only when nothing is stored: with stored "" and input "" it
            /// returns true, with any stored hash it returns false.
            /// </summary>
            public bool isValidPassword(string _pass)
            {
                if (_pass.Length != 0)
                {
                    return FormsAuthentication.HashPasswordForStoringInConfigFile(_pass, "sha1") == m_password;
                }
                else
                {
                    return m_password.Length == 0;
                }
            }

            #region ISerializable Members

            /// <summary>
            /// Binary-serialization constructor; its keys must match those written by
            /// GetObjectData.
            /// </summary>
            public CProfile(SerializationInfo _info, StreamingContext _ctxt)
            {
                m_user_name = (string)_info.GetValue("UserName", typeof(string));
                m_password = (string)_info.GetValue("Password", typeof(string));
                m_database_path = (string)_info.GetValue("DatabasePath", typeof(string));
            }

            public void GetObjectData(SerializationInfo _info, StreamingContext _ctxt)
            {
                _info.AddValue("UserName", m_user_name);
                _info.AddValue("Password", m_password);
                _info.AddValue("DatabasePath", m_database_path);
            }

            #endregion
        }

        /// <summary>
        /// Profiles keyed by user name. It enumerates CProfile values and has a public
        /// Add(CProfile), which XmlSerializer needs in order to rebuild it as a collection when
        /// reading the Profiles element.
        /// </summary>
        [Serializable]
        public class CProfiles : ISerializable, IEnumerable<CProfile>
        {
            private Dictionary<string, CProfile> m_profiles = new Dictionary<string, CProfile>();            

            public CProfiles()
            {                
            }

            public void addProfile(CProfile _profile)
            {
                // Stores a copy keyed by UserName; a second profile with the same name makes
                // Dictionary.Add throw ArgumentException, and a null name throws
                // ArgumentNullException.
                m_profiles.Add(_profile.UserName, new CProfile(_profile));
            }

            public void removeProfile(string _profname)
            {
                // Unknown names are ignored by Dictionary.Remove.
                m_profiles.Remove(_profname);
            }

            public void Add(CProfile _profile)
            {
                addProfile(_profile);
            }

            public bool isProfileExisting(string _profilename)
            {
                return m_profiles.ContainsKey(_profilename);
            }

            public int size()
            {
                return m_profiles.Count;
            }

            public CProfile getProfile(string _name)
            {
                // Checked first because a null key would make the dictionary throw; null or
                // unknown names give null.
                if (_name == null || !isProfileExisting(_name))
                    return null;

                CProfile lprofile;
                m_profiles.TryGetValue(_name, out lprofile);
                return lprofile;
            }

            #region ISerializable Members

            public CProfiles(SerializationInfo _info, StreamingContext _ctxt)
            {
                // The whole dictionary is read back under "Dictionary", replacing the one made by
                // the field initializer.
                m_profiles = (Dictionary<string, CProfile>)_info.GetValue("Dictionary", m_profiles.GetType());
            }

            public void GetObjectData(SerializationInfo _info, StreamingContext _ctxt)
            {
                _info.AddValue("Dictionary", m_profiles);
            }

            #endregion

            #region IEnumerable<CProfile> Members

            public IEnumerator<CProfile> GetEnumerator()
            {
                return m_profiles.Values.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return m_profiles.Values.GetEnumerator();
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Root element of config.xml; public fields are written under their XmlElement names, and
        /// XmlIgnore fields exist only at runtime.
        /// </summary>
        [Serializable, XmlRootAttribute("Configuration", IsNullable = false)]
        public class CCfg
        {
            /// <summary>
            /// updateConfiguration does not copy this field, so save writes this initializer value
            /// rather than the version read from the file.
            /// </summary>
            [XmlElement("Version")]
            public string m_version = "1.2.0.1";

            [XmlElement("CurrentUser")]
            public string m_current_user;

            [XmlElement("Profiles")]
            public CProfiles m_profiles = new CProfiles();

            /// <summary>
            /// Full path of the current config.xml, set by the constructor.
            /// </summary>
            [XmlIgnore()]
            public string m_configuration_path;

            [XmlIgnore()]
            public string m_old_configuration_path;

            [XmlElement("Language")]
            public string m_language = string.Empty;

            [XmlElement("CheckForUpdates")]
            public bool m_check_for_updates = true;

            [XmlElement("ListenOnStartup")]
            public bool m_listen_automatically = false;

            [XmlElement("Port")]
            public string m_port_nr;

            /// <summary>
            /// Application-level password, stored exactly as passed to setPassword with no hashing
            /// here, unlike profile passwords.
            /// </summary>
            [XmlElement("Password")]
            public string m_password;

            [XmlElement("PriceFromStatistics")]
            public bool m_price_from_statistics = true;

            [XmlElement("Currency")]
            public string m_default_currency = null;
        }
        
        [XmlIgnore()]
        public string CurrentUser
        {
            // A name that is not an existing profile is ignored, leaving the current user
            // unchanged; a null name makes the dictionary lookup throw.
            set { if (m_cfg.m_profiles.isProfileExisting(value)) m_cfg.m_current_user = value; }
            get { return m_cfg.m_current_user; }
        }

        [XmlIgnore()]
        public CProfile CurrentProfile
        {
            // Null when no current user is set or its profile has been removed.
            get { return m_cfg.m_profiles.getProfile(CurrentUser); }
        }

        [XmlIgnore()]
        public CProfiles Profiles
        {
            // Returns the live collection, so changes made through it are written by the next
            // save.
            get { return m_cfg.m_profiles; }
        }

        public bool PriceFromStatistics
        {
            get { return m_cfg.m_price_from_statistics; }
            set { m_cfg.m_price_from_statistics = value; }
        }

        public bool startListeningAutomatically
        {
            get { return m_cfg.m_listen_automatically; }
            set { m_cfg.m_listen_automatically = value; }
        }

        public string PortNr
        {
            set { m_cfg.m_port_nr = value; }
            get { return m_cfg.m_port_nr; }
        }

        public string DefaultCurrencyIso
        {
            get { return m_cfg.m_default_currency; }
            set { m_cfg.m_default_currency = value; }
        }

        /// <summary>
        /// Readonly, so loading copies into this object instead of replacing it.
        /// </summary>
        readonly CCfg m_cfg = new CCfg();

        /// <summary>
        /// Creating this starts the language enumeration thread as soon as an AppConfiguration
        /// exists.
        /// </summary>
        readonly CEnumAvailableLanguages m_available_languages = new CEnumAvailableLanguages();

        public AppConfiguration()
        {
            // Starts from the roaming application-data folder; the same field is later overwritten
            // with the full file path.
            m_cfg.m_configuration_path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string lnew_cfg_path = Path.Combine(m_cfg.m_configuration_path, "ExpensesManager");
            string lold_cfg_path = Path.Combine(m_cfg.m_configuration_path, "Expenses");

            // Only the current folder is created; the old folder is only read.
            if (!Directory.Exists(lnew_cfg_path))
            {
                Directory.CreateDirectory(lnew_cfg_path);
            }

            m_cfg.m_configuration_path = Path.Combine(lnew_cfg_path, "config.xml");
            m_cfg.m_old_configuration_path = Path.Combine(lold_cfg_path, "config.xml");
        }

        #region ISerializable Members

        /// <summary>
        /// Restores only the current user and profiles; other settings keep their defaults and the
        /// configuration paths are not set here.
        /// </summary>
        public AppConfiguration(SerializationInfo _info, StreamingContext _ctxt)
        {
            m_cfg.m_current_user = (string)_info.GetValue("CurrentUser", typeof(string));
            m_cfg.m_profiles = (CProfiles)_info.GetValue("Profiles", m_cfg.m_profiles.GetType());
        }

        /// <summary>
        /// Writes Version, CurrentUser and Profiles; the deserialization constructor does not read
        /// Version back.
        /// </summary>
        public void GetObjectData(SerializationInfo _info, StreamingContext _ctxt)
        {
            _info.AddValue("Version", m_cfg.m_version);
            _info.AddValue("CurrentUser", m_cfg.m_current_user);
            _info.AddValue("Profiles", m_cfg.m_profiles);
        }

        #endregion

        /// <summary>
        /// Blocks until the background enumeration has finished.
        /// </summary>
        public List<System.Globalization.CultureInfo> getAvailableLanguages()
        {
            return m_available_languages.getListCultures();
        }

        /// <summary>
        /// Reads the older file into the current settings without writing the new file; save does
        /// that. When _removeAfterLoad is true, the old file and then its whole folder are deleted
        /// recursively, and failures while deleting are swallowed, so the result reflects only
        /// whether the load succeeded.
        /// </summary>
        public bool loadOldCfg(bool _removeAfterLoad)
        {
            bool load_success = _load(m_cfg.m_old_configuration_path);

            if (load_success)
            {
                try
                {
                    if (_removeAfterLoad)
                    {
                        File.Delete(m_cfg.m_old_configuration_path);
                        string lnew_cfg_path = Path.GetDirectoryName(m_cfg.m_old_configuration_path);
                        if (lnew_cfg_path != null)
                        {
                            Directory.Delete(lnew_cfg_path, true);
                        }
                    }
                }
                catch { }
            }
            return load_success;
        }

        public bool load()
        {
            return _load(m_cfg.m_configuration_path);
        }

        /// <summary>
        /// Overwrites config.xml with the current settings. Only InvalidOperationException, which
        /// XmlSerializer raises on serialization problems, is swallowed; I/O errors while opening
        /// the file propagate.
        /// </summary>
        public void save()
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(CCfg));
                using (TextWriter tw2 = new StreamWriter(m_cfg.m_configuration_path, false))
                {
                    xs.Serialize(tw2, m_cfg);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        public static string getApplicationDirectory()
        {
            return Application.StartupPath;
        }

        public static string getAppResourcesDirectory()
        {
            // The result ends with a directory separator.
            return Path.Combine(getApplicationDirectory(), "Resources\\");
        }

        public static string getApplicationDefaultDatabase()
        {
            return Path.Combine(getAppResourcesDirectory(), "db.mdb");
        }

        public string getLanguage()
        {
            return m_cfg.m_language;
        }

        public bool getCheckForUpdates()
        {
            return m_cfg.m_check_for_updates;
        }

        public void setCheckForUpdates(bool _stat)
        {
            m_cfg.m_check_for_updates = _stat;
        }

        public void setPassword(string _pass)
        {
            m_cfg.m_password = _pass;
        }

        public string getPassword()
        {
            return m_cfg.m_password;
        }

        public void setLanguage(string _lang)
        {
            m_cfg.m_language = _lang;
        }

        /// <summary>
        /// Clearing the current user makes CurrentProfile return null instead of looking up the
        /// removed name.
        /// </summary>
        public void removeProfile(string _profile)
        {
            m_cfg.m_profiles.removeProfile(_profile);
            if (m_cfg.m_current_user == _profile)
            {
                m_cfg.m_current_user = string.Empty;
            }
        }

        #region Helper methods
        /// <summary>
        /// Returns false on any failure, such as a missing file or malformed XML, and the settings
        /// stay as they were because nothing is copied before Deserialize succeeds. If the root is
        /// not a CCfg, the as-cast gives null, updateConfiguration throws on its first line, and
        /// the result is also false.
        /// </summary>
        private bool _load(string _cfgFilename)
        {
            bool cfg_load_success = false;
            XmlSerializer xmlCfg;

            try
            {
                xmlCfg = new XmlSerializer(typeof(CCfg));
                using (FileStream fileCfg = new FileStream(_cfgFilename, FileMode.Open, FileAccess.Read))
                {
                    updateConfiguration(xmlCfg.Deserialize(fileCfg) as CCfg);
                }
                cfg_load_success = true;
            }
            catch (Exception)
            {
            }

            return cfg_load_success;
        }
        /// <summary>
        /// Copies field by field so the configuration paths in m_cfg are kept; the profiles object
        /// is taken over by reference.
        /// </summary>
        private void updateConfiguration(CCfg _cfg)
        {
            m_cfg.m_current_user = _cfg.m_current_user;
            m_cfg.m_profiles = _cfg.m_profiles;
            m_cfg.m_language = _cfg.m_language;
            m_cfg.m_check_for_updates = _cfg.m_check_for_updates;
            m_cfg.m_listen_automatically = _cfg.m_listen_automatically;
            m_cfg.m_port_nr = _cfg.m_port_nr;
            m_cfg.m_password = _cfg.m_password;
            m_cfg.m_price_from_statistics = _cfg.m_price_from_statistics;
            m_cfg.m_default_currency = _cfg.m_default_currency;
        }

        #region Helper classes
        /// <summary>
        /// Enumerates UI languages on a worker thread so construction does not wait for
        /// satellite-assembly probing.
        /// </summary>
        class CEnumAvailableLanguages
        {
            List<System.Globalization.CultureInfo> m_list_cultures;
            readonly object m_synchro = new object();
            readonly Thread m_thread;

            public CEnumAvailableLanguages()
            {
                m_thread = new Thread(enumLanguages);
                m_thread.Start();
            }

            public List<System.Globalization.CultureInfo> getListCultures()
            {
                // Join waits for enumLanguages to finish, so the list is complete when returned;
                // the lock pairs with the one the worker held.
                m_thread.Join();
                lock (m_synchro)
                {
                    return m_list_cultures;
                }
            }

            void enumLanguages()
            {
                lock (m_synchro)
                {
                    m_list_cultures = getAvailableLanguages();
                }
            }

            /// <summary>
            /// "en" is always first. Every other culture is added only if a satellite assembly for
            /// it loads from the calling assembly; cultures without one raise FileNotFoundException
            /// and are skipped.
            /// </summary>
            public static List<CultureInfo> getAvailableLanguages()
            {
                List<CultureInfo> lret = new List<CultureInfo>();
                System.Reflection.Assembly lcalling = System.Reflection.Assembly.GetCallingAssembly();

                lret.Add(new System.Globalization.CultureInfo("en"));

                foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures | CultureTypes.SpecificCultures))
                {
                    try
                    {
                        System.Reflection.Assembly rm = lcalling.GetSatelliteAssembly(ci);
                        lret.Add(ci);
                    }
                    catch (FileNotFoundException) { }
                }
                return lret;
            }
        }
        #endregion

        #endregion
    }
}
