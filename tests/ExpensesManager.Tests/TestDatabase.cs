using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonClasses;
using Mono.Data.Sqlite;

namespace ExpensesManager.Tests
{
    // A database file made from an SQL script of Data/ (db.sql is the program's default database).
    static class TestDatabase
    {
        public static string create(string _script = "db.sql")
        {
            string v_path = Path.Combine(Path.GetTempPath(), "em_" + Guid.NewGuid().ToString("N") + ".mdb");
            string v_dir = AppDomain.CurrentDomain.BaseDirectory;
            using (SqliteConnection v_conn = new SqliteConnection("Data Source=" + v_path))
            {
                v_conn.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(v_dir, "Data", _script)), v_conn).ExecuteNonQuery();
            }
            return v_path;
        }

        public static CDatabaseManipulator connect(string _script = "db.sql")
        {
            CDatabaseManipulator v_db = new CDatabaseManipulator(create(_script), new CultureInfo("en-US"));
            closingMessageBoxes(v_db.Connect);
            return v_db;
        }

        // The report templates of the program. CGenerateReportHtml reads them beside the running
        // executable when it is created, which under dotnet test is the test host: they are put there too.
        public static string templates()
        {
            string v_templates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
            string v_beside_host = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Templates");
            Directory.CreateDirectory(v_beside_host);
            foreach (string v_file in Directory.GetFiles(v_templates))
            {
                string v_copy = Path.Combine(v_beside_host, Path.GetFileName(v_file));
                if (!File.Exists(v_copy) || !File.ReadAllBytes(v_copy).SequenceEqual(File.ReadAllBytes(v_file)))
                    File.Copy(v_file, v_copy, true);
            }
            return v_templates;
        }

        // The default database of the program (Resources/db.mdb beside the running executable, here
        // the test host), made from db.sql as the build makes it; gives the configuration folder of a
        // fresh AppConfiguration.
        public static string defaultDatabaseAndConfiguration()
        {
            string v_resources = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Resources");
            Directory.CreateDirectory(v_resources);
            File.Copy(create(), Path.Combine(v_resources, "db.mdb"), true);
            string v_home = Path.Combine(Path.GetTempPath(), "em_cfg_" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", v_home);
            return v_home;
        }

        // Runs _action, closing each modal window it opens (a MessageBox of Connect); gives their texts, or
        // null when none opened.
        public static string closingMessageBoxes(Action _action)
        {
            string v_texts = null;
            EventHandler v_close = (s, e) =>
            {
                foreach (Form v_form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    v_texts += string.Join("\n", v_form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(v_form)));
                    v_form.Close();
                }
            };
            Application.Idle += v_close;
            try
            {
                _action();
            }
            finally
            {
                Application.Idle -= v_close;
            }
            return v_texts;
        }
    }
}
