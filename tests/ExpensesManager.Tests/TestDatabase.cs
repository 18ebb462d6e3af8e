using System;
using System.Globalization;
using System.IO;
using System.Linq;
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

        // Runs _action, closing each modal window it opens (a MessageBox of Connect); tells whether one opened.
        public static bool closingMessageBoxes(Action _action)
        {
            bool v_shown = false;
            EventHandler v_close = (s, e) =>
            {
                foreach (Form v_form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    v_shown = true;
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
            return v_shown;
        }
    }
}
