// Stand-in for the Jet 4.0 OLE DB provider (System.Data.OleDb), which Mono does not implement.
// Compiled into CommonClasses, where these types take the place of System.Data's own. It hands the
// work to SQLite through Mono.Data.Sqlite and accepts only the Jet SQL that CommonClasses sends:
// "[name]" of a supplied parameter binds by name (case-insensitive, "@" dropped) when the text has no
// "?", "?" binds in order, DELETE * FROM, DELETE T.col FROM, T!col, @@IDENTITY, table-qualified
// columns in an UPDATE's SET, COUNTER, and ALTER TABLE ADD/DROP CONSTRAINT, which rewrites the
// table's CREATE text in sqlite_master. Results come back as Jet gives them: integers as Int32, and a
// column name that a join repeats as "Table.column". Only "Data Source" of the connection string counts.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Only four members exist in this stub, far fewer than OleDb's OleDbType.
    /// </summary>
    public enum OleDbType
    {
        Boolean = 11,
        BSTR = 8,
        Date = 7,
        LongVarBinary = 205
    }

    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection m_sqlite;

        public OleDbConnection(string _connection_string)
        {
            ConnectionString = _connection_string;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return m_sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>
        /// Opening an already open connection silently replaces the SQLite connection in this stub,
        /// unlike OleDb, which throws InvalidOperationException.
        /// </summary>
        public void Open()
        {
            Match v_source = Regex.Match(ConnectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
            m_sqlite = new SqliteConnection("Data Source=" + v_source.Groups[1].Value + ";FailIfMissing=True");
            try
            {
                m_sqlite.Open();
                new SqliteCommand("PRAGMA foreign_keys=ON", m_sqlite).ExecuteNonQuery();
            }
            catch
            {
                m_sqlite = null;
                throw;
            }
        }

        public void Close()
        {
            if (m_sqlite != null)
                m_sqlite.Close();
            m_sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// On a closed connection this throws NullReferenceException in this stub, unlike OleDb,
        /// which throws InvalidOperationException.
        /// </summary>
        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(m_sqlite.BeginTransaction());
        }
    }

    public class OleDbTransaction : IDisposable
    {
        internal SqliteTransaction m_sqlite;

        internal OleDbTransaction(SqliteTransaction _transaction)
        {
            m_sqlite = _transaction;
        }

        /// <summary>
        /// A second Commit or Rollback throws NullReferenceException in this stub, unlike OleDb,
        /// which throws InvalidOperationException once the transaction has completed.
        /// </summary>
        public void Commit()
        {
            m_sqlite.Commit();
            m_sqlite = null;
        }

        public void Rollback()
        {
            m_sqlite.Rollback();
            m_sqlite = null;
        }

        public void Dispose()
        {
            if (m_sqlite != null)
                m_sqlite.Dispose();
            m_sqlite = null;
        }
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string _name, object _value)
        {
            OleDbParameter v_par = new OleDbParameter { ParameterName = _name, Value = _value };
            Add(v_par);
            return v_par;
        }

        public OleDbParameter Add(string _name, OleDbType _type)
        {
            OleDbParameter v_par = new OleDbParameter { ParameterName = _name, OleDbType = _type };
            Add(v_par);
            return v_par;
        }

        /// <summary>
        /// _size is ignored in this stub, unlike OleDb, which stores it as the parameter's Size.
        /// </summary>
        public OleDbParameter Add(string _name, OleDbType _type, int _size)
        {
            return Add(_name, _type);
        }
    }

    public class OleDbCommand
    {
        static readonly Regex s_add_constraint = new Regex(@"^\s*ALTER\s+TABLE\s+(\w+)\s+ADD\s+(CONSTRAINT\s.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex s_drop_constraint = new Regex(@"^\s*ALTER\s+TABLE\s+(\w+)\s+DROP\s+CONSTRAINT\s+(\w+)\s*$", RegexOptions.IgnoreCase);
        static readonly Regex s_delete = new Regex(@"^\s*DELETE\s+(\*|[\w.]+)\s+FROM\b", RegexOptions.IgnoreCase);
        static readonly Regex s_update_set = new Regex(@"(\bSET\s+|,\s*)\w+\.(\w+\s*=)", RegexOptions.IgnoreCase);

        readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

        public OleDbCommand(string _text, OleDbConnection _connection)
        {
            CommandText = _text;
            Connection = _connection;
        }

        public string CommandText { get; set; }
        /// <summary>
        /// CommandType is stored but never read in this stub, unlike OleDb, which uses it to decide
        /// how CommandText is run.
        /// </summary>
        public CommandType CommandType { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get { return m_parameters; } }

        public int ExecuteNonQuery()
        {
            Match v_add = s_add_constraint.Match(CommandText);
            if (v_add.Success)
            {
                string v_create = _tableSql(v_add.Groups[1].Value);
                _rewriteTableSql(v_add.Groups[1].Value, v_create.Substring(0, v_create.LastIndexOf(')')) + ", " + v_add.Groups[2].Value.Trim() + ")");
                return 0;
            }
            Match v_drop = s_drop_constraint.Match(CommandText);
            if (v_drop.Success)
            {
                _rewriteTableSql(v_drop.Groups[1].Value, _withoutConstraint(_tableSql(v_drop.Groups[1].Value), v_drop.Groups[2].Value));
                return 0;
            }
            using (SqliteCommand v_cmd = _prepare())
                return v_cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            DataTable v_table = _fill();
            return v_table.Rows.Count > 0 ? v_table.Rows[0][0] : null;
        }

        internal DataTable _fill()
        {
            using (SqliteCommand v_cmd = _prepare())
            using (SqliteDataReader v_reader = v_cmd.ExecuteReader())
            {
                DataTable v_schema = v_reader.GetSchemaTable();
                string[] v_names = Enumerable.Range(0, v_reader.FieldCount).Select(i => Regex.Replace(v_reader.GetName(i), @":\d+$", "")).ToArray();
                List<object[]> v_rows = new List<object[]>();
                while (v_reader.Read())
                {
                    object[] v_row = new object[v_names.Length];
                    for (int i = 0; i < v_row.Length; i++)
                    {
                        object v_value = v_reader.GetValue(i);
                        v_row[i] = v_value is long ? (object)(int)(long)v_value : v_value;
                    }
                    v_rows.Add(v_row);
                }
                DataTable v_table = new DataTable("Table");
                for (int i = 0; i < v_names.Length; i++)
                {
                    string v_name = v_names[i];
                    if (v_names.Count(n => string.Equals(n, v_name, StringComparison.OrdinalIgnoreCase)) > 1)
                        v_name = v_schema.Rows[i]["BaseTableName"] + "." + v_name;
                    List<Type> v_types = v_rows.Select(r => r[i]).Where(v => v != DBNull.Value).Select(v => v.GetType()).Distinct().ToList();
                    Type v_type = v_types.Count == 1 ? v_types[0] : v_types.Count > 1 ? typeof(double) : v_reader.GetFieldType(i);
                    v_table.Columns.Add(v_name, v_type == typeof(long) ? typeof(int) : v_type);
                }
                foreach (object[] v_row in v_rows)
                    v_table.Rows.Add(v_row);
                return v_table;
            }
        }

        SqliteCommand _prepare()
        {
            SqliteCommand v_cmd = new SqliteCommand(Connection.m_sqlite);
            if (Transaction != null)
            {
                if (Transaction.m_sqlite == null)
                    throw new InvalidOperationException("Transaction is not associated with the current connection or has been completed.");
                v_cmd.Transaction = Transaction.m_sqlite;
            }
            List<object> v_values = new List<object>();
            v_cmd.CommandText = _translate(CommandText, v_values);
            foreach (object v_value in v_values)
                v_cmd.Parameters.Add(new SqliteParameter { Value = _sqliteValue(v_value) });
            return v_cmd;
        }

        // Jet SQL to SQLite SQL; the values of the placeholders go into _values in their order.
        string _translate(string _sql, List<object> _values)
        {
            bool v_positional = _outsideLiterals(_sql).Contains('?');
            int v_next = 0;
            StringBuilder v_out = new StringBuilder();
            for (int i = 0; i < _sql.Length; i++)
            {
                char c = _sql[i];
                if (c == '\'')
                {
                    int v_end = _sql.IndexOf('\'', i + 1);
                    v_out.Append(_sql, i, v_end - i + 1);
                    i = v_end;
                }
                else if (c == '?')
                {
                    _values.Add(m_parameters[v_next++].Value);
                    v_out.Append('?');
                }
                else if (c == '[')
                {
                    int v_end = _sql.IndexOf(']', i);
                    string v_name = _sql.Substring(i + 1, v_end - i - 1);
                    OleDbParameter v_par = v_positional ? null : m_parameters.FirstOrDefault(p => string.Equals(p.ParameterName.TrimStart('@'), v_name, StringComparison.OrdinalIgnoreCase));
                    if (v_par != null)
                    {
                        _values.Add(v_par.Value);
                        v_out.Append('?');
                    }
                    else
                        v_out.Append(_sql, i, v_end - i + 1);
                    i = v_end;
                }
                else if (c == '!' && i > 0 && i + 1 < _sql.Length && char.IsLetter(_sql[i + 1]) && (char.IsLetterOrDigit(_sql[i - 1]) || _sql[i - 1] == ']'))
                    v_out.Append('.');
                else
                    v_out.Append(c);
            }
            string v_sql = s_delete.Replace(v_out.ToString(), "DELETE FROM");
            v_sql = v_sql.Replace("@@IDENTITY", "last_insert_rowid()");
            v_sql = Regex.Replace(v_sql, @"\bCOUNTER\b", "INTEGER", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(v_sql, @"^\s*UPDATE\b", RegexOptions.IgnoreCase))
                v_sql = s_update_set.Replace(v_sql, "$1$2");
            return v_sql;
        }

        static string _outsideLiterals(string _sql)
        {
            return Regex.Replace(_sql, "'[^']*'", "");
        }

        static object _sqliteValue(object _value)
        {
            if (_value == null)
                return DBNull.Value;
            if (_value is DateTime)
                return ((DateTime)_value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (_value is uint)
                return (long)(uint)_value;
            return _value;
        }

        string _tableSql(string _table)
        {
            using (SqliteCommand v_cmd = _prepare())
            {
                v_cmd.CommandText = "SELECT sql FROM sqlite_master WHERE type='table' AND name=?";
                v_cmd.Parameters.Add(new SqliteParameter { Value = _table });
                return (string)v_cmd.ExecuteScalar();
            }
        }

        // SQLite has no ALTER TABLE for constraints; a change that leaves stored rows alone rewrites
        // the table's CREATE text (the way SQLite documents for such changes).
        void _rewriteTableSql(string _table, string _sql)
        {
            using (SqliteCommand v_cmd = _prepare())
            {
                v_cmd.CommandText = "PRAGMA schema_version";
                long v_version = Convert.ToInt64(v_cmd.ExecuteScalar());
                v_cmd.CommandText = "PRAGMA writable_schema=ON";
                v_cmd.ExecuteNonQuery();
                v_cmd.CommandText = "UPDATE sqlite_master SET sql=? WHERE type='table' AND name=?";
                v_cmd.Parameters.Add(new SqliteParameter { Value = _sql });
                v_cmd.Parameters.Add(new SqliteParameter { Value = _table });
                v_cmd.ExecuteNonQuery();
                v_cmd.Parameters.Clear();
                v_cmd.CommandText = "PRAGMA schema_version=" + (v_version + 1);
                v_cmd.ExecuteNonQuery();
                v_cmd.CommandText = "PRAGMA writable_schema=OFF";
                v_cmd.ExecuteNonQuery();
            }
        }

        // Removes ", CONSTRAINT name ..." up to the next comma or closing bracket at the top level.
        static string _withoutConstraint(string _create, string _name)
        {
            Match v_start = Regex.Match(_create, @",\s*CONSTRAINT\s+" + _name + @"\s", RegexOptions.IgnoreCase);
            if (!v_start.Success)
                throw new InvalidOperationException("No constraint " + _name);
            int v_depth = 0, i = v_start.Index + v_start.Length;
            for (; i < _create.Length; i++)
            {
                if (_create[i] == '(')
                    v_depth++;
                else if (_create[i] == ')' && v_depth-- == 0)
                    break;
                else if (_create[i] == ',' && v_depth == 0)
                    break;
            }
            return _create.Remove(v_start.Index, i - v_start.Index);
        }
    }

    public class OleDbDataAdapter
    {
        readonly OleDbCommand m_command;

        public OleDbDataAdapter(OleDbCommand _command)
        {
            m_command = _command;
        }

        /// <summary>
        /// Always adds a new table named Table, so a DataSet that already holds one throws
        /// DuplicateNameException in this stub, unlike OleDb, which fills the existing table.
        /// </summary>
        public int Fill(DataSet _ds)
        {
            DataTable v_table = m_command._fill();
            _ds.Tables.Add(v_table);
            return v_table.Rows.Count;
        }
    }
}
