/*
 * Static helpers for OleDb. They turn column values into plain types with defaults for DBNull,
 * build parameterized INSERT, UPDATE and DELETE statements, and run queries, scalar lookups and
 * non-queries. Values are bound in list order to positional "?" placeholders, and the "@" names
 * only label the parameters. Table and column names are placed directly into the SQL text.
 * Parameters can be passed as KeyValuePair lists or as any objects with Key and Value properties,
 * which are read by reflection. An insert reads back its new id with SELECT @@IDENTITY on the same
 * connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;

using System.Reflection;


namespace CommonClasses
{
    class DBUtil
    {
        /// <summary>
        /// Lets a caller choose the OleDbType and, when length is above zero, the size of a
        /// parameter instead of the default mapping.
        /// </summary>
        public class DBCustomValue
        {
            public OleDbType Type { get; set; }
            /// <summary>
            /// -1 (or any value of zero or below) means no size is passed to the parameter.
            /// </summary>
            public int length = -1;

            public int Length
            {
                set
                {
                    length = value;
                }
                get
                {
                    return length;
                }
            }

            public Object Value { get; set; }
        }

        public static String getStringFromDB(Object _o)
        {
            if (_o != System.DBNull.Value)
                return (String)_o;
            else
                return "";
        }

        public static DateTime? getDateTimeFromDB(Object _o)
        {
            if (_o != System.DBNull.Value)
                return (DateTime)_o;
            else
                return null;
        }

        public static uint getUintFromDB(Object _o)
        {
            // Unboxing needs a boxed Int32 exactly. Any other numeric type throws
            // InvalidCastException.
            if (_o != System.DBNull.Value)
                return (uint)((Int32)_o);
            else
                return 0;
        }

        public static float getFloatFromDB(Object _o)
        {
            // Expects a boxed Double, so for example a Single or Decimal column value throws
            // InvalidCastException.
            if (_o != System.DBNull.Value)
                return (float)(Double)_o;
            else
                return (float)0;
        }
        public static bool getBoolFromDB(Object _o)
        {
            if (_o != System.DBNull.Value)
                return (bool)_o;
            else
                return false;
        }

        private static uint getAddedId(OleDbConnection _odb, OleDbTransaction transaction)
        {
            // @@IDENTITY is the last identity on this connection, so it must run on the same
            // connection and transaction as the INSERT before it.
            OleDbCommand cmd = new OleDbCommand("SELECT @@IDENTITY", _odb) { Transaction = transaction };
            return (uint)(Int32)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Builds the statement from the list. For table T and pairs (A,1),(B,"x"), an insert gives
        /// "INSERT INTO T([A],[B]) VALUES(?,?)" and returns the new id. An update gives "UPDATE T
        /// SET [A]=?, [B]=? WHERE id=?" and returns 0.
        /// </summary>
        protected static uint _addRowToTable(OleDbConnection _odb, OleDbTransaction transaction, String _name, Object _cmpid, String _columnidname,
            List<System.Collections.Generic.KeyValuePair<String, Object>> _lst, bool _update)
        {
            OleDbCommand cmd = new OleDbCommand("", _odb);
            cmd.CommandType = CommandType.Text;

            if (transaction != null)
            {
                cmd.Transaction = transaction;
            }
            StringBuilder sb = new StringBuilder();

            if (_update == false)
                sb.Append("INSERT INTO " + _name + "(");
            else
                sb.Append("UPDATE " + _name + " SET ");

            // Marks the first pair so that commas go only between entries.
            bool first = true;
            // Collects one "?" per column for the VALUES part of an insert.
            StringBuilder sb2 = new StringBuilder();
            sb2.Append("(");

            foreach (KeyValuePair<String, Object> v in _lst)
            {
                if (_update == false)
                {
                    if (first == false)
                    {
                        sb.Append(",");
                        sb2.Append(",");
                    }

                    sb.Append("[" + v.Key + "]");
                    sb2.Append("?");
                }
                else
                {
                    if (first == false)
                    {
                        sb.Append(", ");
                    }

                    sb.Append("[" + v.Key + "]" + "=?");
                }

                first = false;
            }

            if (_update == false)
            {
                sb2.Append(")");
                sb.Append(")");
                sb.Append(" VALUES");
                sb.Append(sb2.ToString());
            }
            else
            {
                sb.Append(" WHERE " + _columnidname + "=?");
            }

            string sql = sb.ToString();

            // Adds the value parameters in list order, which must match the order of the "?"
            // placeholders just written.
            _updateCommandWithParameters(cmd, sql, _lst);

            if (_update == true)
            {
                // Added after the value parameters because the WHERE placeholder comes last. The
                // id is bound as text.
                cmd.Parameters.AddWithValue("@valueparameter", _cmpid.ToString());
                cmd.ExecuteNonQuery();
                return 0;
            }

            cmd.ExecuteNonQuery();

            return getAddedId(_odb, transaction);
        }

        public static uint addRowToTable(OleDbConnection _odb, OleDbTransaction transaction, String _name, List<System.Collections.Generic.KeyValuePair<String, Object>> _lst)
        {
            return _addRowToTable(_odb, transaction, _name, 0, "", _lst, false);
        }
        public static uint addRowToTable(OleDbConnection _odb, String _name, List<System.Collections.Generic.KeyValuePair<String, Object>> _lst)
        {
            return _addRowToTable(_odb, null, _name, 0, "", _lst, false);
        }

        /// <summary>
        /// Each argument must be an object with public Key and Value properties, such as a
        /// KeyValuePair.
        /// </summary>
        public static uint addRowToTable(OleDbConnection _odb, OleDbTransaction transaction, String _name, params Object[] _params)
        {
            if (_params == null)
                throw new ArgumentNullException("_params");

            // Each argument is read by reflection, so an anonymous object like new { Key = "A",
            // Value = 1 } works as well.
            List<System.Collections.Generic.KeyValuePair<String, Object>> par = new List<System.Collections.Generic.KeyValuePair<String, Object>>(_params.Select(x => _convertToKeyPair(x)));

            return _addRowToTable(_odb, transaction, _name, 0, "", par, false);
        }

        public static void updateRowInTable(OleDbConnection _odb, String _tablename, List<System.Collections.Generic.KeyValuePair<String, Object>> _parameters, uint _rowid, String _columnid)
        {
            _addRowToTable(_odb, null, _tablename, _rowid, _columnid, _parameters, true);
        }

        public static void updateRowInTable(OleDbConnection _odb, OleDbTransaction transaction, String _tablename, List<System.Collections.Generic.KeyValuePair<String, Object>> _parameters, uint _rowid, String _columnid)
        {
            _addRowToTable(_odb, transaction, _tablename, _rowid, _columnid, _parameters, true);
        }

        public static void removeRowFromTable(OleDbConnection _odb, String _tablename, Object _cmpid, String _column)
        {
            OleDbCommand cmd = new OleDbCommand("", _odb);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "DELETE FROM " + _tablename + " WHERE " + _column + "=?";
            // The id is bound as text through Convert.ToString, as in the update path.
            cmd.Parameters.AddWithValue("@valueparameter", Convert.ToString(_cmpid));
            cmd.ExecuteNonQuery();
        }

        private static void _updateCommandWithParameters(OleDbCommand _command, String _sql, List<System.Collections.Generic.KeyValuePair<String, Object>> _parameters)
        {
            _command.CommandType = CommandType.Text;
            _command.CommandText = _sql;

            if (_parameters != null)
            {

                foreach (KeyValuePair<String, Object> v in _parameters)
                {
                    // DBNull shares the Date branch, so NULL values must be passed as DBNull.Value
                    // and get the Date type.
                    if (v.Value is DateTime || v.Value is DBNull)
                    {
                        _command.Parameters.Add("@" + v.Key, System.Data.OleDb.OleDbType.Date).Value = v.Value;
                    }
                    else if (v.Value is bool)
                    {
                        _command.Parameters.Add("@" + v.Key, System.Data.OleDb.OleDbType.Boolean).Value = v.Value;
                    }
                    else if (v.Value is DBCustomValue)
                    {
                        DBCustomValue dbVal = (DBCustomValue)v.Value;
                        if (dbVal.length > 0)
                        {
                            _command.Parameters.Add("@" + v.Key, dbVal.Type, dbVal.length).Value = dbVal.Value;
                        }
                        else
                        {
                            _command.Parameters.Add("@" + v.Key, dbVal.Type).Value = dbVal.Value;
                        }
                    }
                    else
                    {
                        // Any other value is bound as its ToString text, numbers included. A null
                        // Value throws here, so use DBNull.Value instead.
                        _command.Parameters.AddWithValue("@" + v.Key, v.Value.ToString());
                    }
                }
            }
        }

        static KeyValuePair<String, Object> _convertToKeyPair(Object _o)
        {
            Type type = _o.GetType();

            PropertyInfo[] pis = type.GetProperties();


            // First throws InvalidOperationException when the type has no public Key or Value
            // property.
            var name = pis.First(v => v.Name == "Key");
            var value = pis.First(v => v.Name == "Value");

            if (name == null || value == null)
                throw new ArgumentException();

            // The key is read with "as String", so a Key that is not a string becomes null.
            return new KeyValuePair<string, object>(name.GetValue(_o, null) as String, value.GetValue(_o, null));
        }

        public static DataSet executeQuery(OleDbConnection _odb, String _sql, OleDbTransaction transaction, params Object[] _params)
        {
            OleDbCommand cmd = new OleDbCommand("", _odb);
            if (transaction != null)
            {
                cmd.Transaction = transaction;
            }

            // With null arguments, the command runs with no parameters.
            List<System.Collections.Generic.KeyValuePair<String, Object>> par = _params != null ? new List<System.Collections.Generic.KeyValuePair<String, Object>>(_params.Select(x => _convertToKeyPair(x))) : null;
            _updateCommandWithParameters(cmd, _sql, par);

            OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
            DataSet ds = new DataSet();
            // Fill opens a closed connection itself and closes it again afterwards.
            oda.Fill(ds);

            return ds;
        }

        private static Object _executeScalar(OleDbConnection _odb, String _sql, OleDbTransaction transaction, params Object[] _params)
        {
            // Takes the first column of the first row of the first table. An empty result also
            // comes back as DBNull, so it looks the same as a stored NULL.
            DataSet ds = executeQuery(_odb, _sql, transaction, _params);
            if (isDataInDataset(ds) == false)
                return System.DBNull.Value;

            return ds.Tables[0].Rows[0][0];
        }

        public static T executeScalar<T>(OleDbConnection _odb, String _sql, OleDbTransaction transaction, params Object[] _params)
        {
            Object v = _executeScalar(_odb, _sql, transaction, _params);
            // Throws both when no row comes back and when the value is NULL.
            if (System.DBNull.Value.Equals(v))
                throw new InvalidOperationException("There is no expected data in the database.");

            // Unboxing needs T to match the stored type exactly. For example, T = int works for an
            // Int32 column, while T = long throws InvalidCastException.
            return (T)v;
        }

        public static T executeScalarDef<T>(OleDbConnection _odb, String _sql, OleDbTransaction transaction, T defValue, params Object[] _params)
        {
            Object v = _executeScalar(_odb, _sql, transaction, _params);
            // DBNull.Value is a single shared instance, so reference comparison is enough here.
            if (v == DBNull.Value)
                return defValue;

            return (T)v;
        }

        public static bool isDataInDataset(DataSet dataset)
        {
            return dataset != null && dataset.Tables.Count > 0 && dataset.Tables[0].Rows.Count > 0;
        }

        public static int executeNonQuery(OleDbConnection _odb, String _sql, OleDbTransaction _transaction, params Object[] _params)
        {
            OleDbCommand cmd = new OleDbCommand("", _odb);
            if (_transaction != null)
            {
                cmd.Transaction = _transaction;
            }
            List<System.Collections.Generic.KeyValuePair<String, Object>> par = _params != null ? new List<System.Collections.Generic.KeyValuePair<String, Object>>(_params.Select(x => _convertToKeyPair(x))) : null;

            _updateCommandWithParameters(cmd, _sql, par);

            // Returns the number of rows affected, as reported by the provider.
            return cmd.ExecuteNonQuery();
        }
    }
}
