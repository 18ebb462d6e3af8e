/*
 * Finds and runs a chain of database schema converters between versions. The constructor reflects
 * over the executing assembly for types marked with DBConverterAttribute, creates each one and
 * stamps its versions from the attribute. getConvertPath sorts the converters by input version and
 * walks a linked chain up or down from the current database version. convert runs that chain and,
 * if a step fails, undoes the finished steps newest first. CConverterDBBase runs each step and its
 * version update inside one OleDb transaction, and the two concrete converters supply the SQL.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace CommonClasses
{
	public class CDatabaseVersionConverter
	{
		public List<IConverterPlugin> Converters
		{
			get;
			set;
		}

		public CDatabaseVersionConverter(CDatabaseManipulator _db)
		{
			Converters = new List<IConverterPlugin>();
			m_db = _db;

			List<IConverterPlugin> converter_plugins = listConverterPlugins();
			foreach (IConverterPlugin pl in converter_plugins)
			{
				Converters.Add(pl);
			}
		}

		/// <summary>
		/// Activator.CreateInstance needs a public parameterless constructor. Marked types that
		/// don't derive from IConverterPlugin are skipped. The attribute's versions overwrite the
		/// ones the constructor passed to the base.
		/// </summary>
		List<IConverterPlugin> listConverterPlugins()
		{
			Type[] tlist = Assembly.GetExecutingAssembly().GetTypes();
			List<IConverterPlugin> list = new List<IConverterPlugin>();

			foreach (Type t in tlist)
			{
				object[] attribs = t.GetCustomAttributes(false);
				DBConverterAttribute attrib =
					attribs.FirstOrDefault(x => x is DBConverterAttribute) as DBConverterAttribute;

				if (attrib != null)
				{
					IConverterPlugin plc = Activator.CreateInstance(t) as IConverterPlugin;
					if (plc != null)
					{
						plc.InputVersion = attrib.VersionFrom;
						plc.OutputVersion = attrib.VersionTo;

						list.Add(plc);
					}
				}
			}

			return list;
		}

		public virtual List<IConverterPlugin> getConvertPath(Version _dst_version)
		{
			List<IConverterPlugin> cspath = new List<IConverterPlugin>();
			// The loops read adjacent entries, so after this sort the links of a chain must sit
			// next to each other, or the path comes back null.
			Converters.Sort((IConverterPlugin x, IConverterPlugin y) => x.InputVersion.CompareTo(y.InputVersion));

			Version cur_vers = _getDBVersion();
			if (_dst_version == cur_vers)
				return cspath;

			if (_dst_version < cur_vers)
			{
				Version cur_version = cur_vers;
				int ix = Converters.FindIndex(x => x.OutputVersion == cur_version);
				if (ix < 0)
					return null;

				for (; ix >= 0; ix--)
				{
					IConverterPlugin conv = Converters[ix];
					if ((conv.InputVersion < _dst_version) || (conv.OutputVersion != cur_vers))
						return null;

					cspath.Add(conv);
					if (conv.InputVersion == _dst_version)
						return cspath;

					cur_vers = conv.InputVersion;
				}
			}
			else
			{
				Version cur_version = cur_vers;
				int ix = Converters.FindIndex(x => x.InputVersion == cur_version);
				if (ix < 0)
					return null;

				for (; ix < Converters.Count; ix++)
				{
					IConverterPlugin conv = Converters[ix];
					if ((conv.OutputVersion > _dst_version) || (conv.InputVersion != cur_vers))
						return null;

					cspath.Add(conv);
					if (conv.OutputVersion == _dst_version)
						return cspath;

					cur_vers = conv.OutputVersion;
				}
			}


			return null;
		}

		/// <summary>
		/// Needs a connected database and an existing path. If the database is already at the
		/// target, it returns true without asking any converter. Otherwise every converter on the
		/// path must accept the database.
		/// </summary>
		public bool canConvert(Version _dst)
		{
			if (m_db == null)
				return false;

			if (!m_db.isConnected())
				return false;

			Version curr_ver = _getDBVersion();
			List<IConverterPlugin> cspath = getConvertPath(_dst);
			if (cspath == null)
				return false;

			if (_dst == curr_ver)
				return true;

			return cspath.All(converter => converter.canConvert(m_db));
		}
		public bool convert(Version _dst)
		{
			if (!canConvert(_dst))
				return false;

			Version curr_ver = _getDBVersion();
			if (curr_ver == _dst)
				return true;

			List<IConverterPlugin> cspath = getConvertPath(_dst);
			// A downgrade calls reverse on each step, in path order from the highest version down.
			bool reverse = curr_ver > _dst;
			
			int ix = 0;
			try
			{
				for (ix = 0; ix < cspath.Count; ix++)
				{
					IConverterPlugin cpl = cspath[ix];
					if (reverse)
						cpl.reverse(m_db);
					else
						cpl.convert(m_db);
				}
			}
			catch (Exception e)
			{
				// try to convert back
				try
				{
					// ix is the step that threw. A CConverterDBBase step has already rolled back
					// its own transaction, so only steps ix-1 down to 0 are undone, each with the
					// opposite operation.
					if (ix > 0)
					{
						int cur_ix = ix - 1;
						while (cur_ix >= 0)
						{
							IConverterPlugin cpl = cspath[cur_ix];
							if (reverse)
								cpl.convert(m_db);
							else
								cpl.reverse(m_db);

							cur_ix--;
						}
					}
				}
				catch (Exception e2)
				{
					// if exception, then database is in bad condition
				}
				// Any failure returns false, even when the undo also fails, and neither exception
				// is rethrown.
				return false;
			}

			return true;
		}
		virtual protected Version _getDBVersion()
		{
			return m_db.getDBVersion();
		}
		protected readonly CDatabaseManipulator m_db;

		abstract public class IConverterPlugin
		{
			abstract public void convert(CDatabaseManipulator _db);
			abstract public void reverse(CDatabaseManipulator _db);
			virtual public bool canConvert(object _o)
			{
				if (_o == null)
					return false;

				return true;
			}
			public Version InputVersion { get; set; }
			public Version OutputVersion { get; set; }

			protected IConverterPlugin(Version _from, Version _to)
			{
				InputVersion = new Version(_from.ToString());
				OutputVersion = new Version(_to.ToString());
			}

			public class CConverterException : Exception
			{
				public CConverterException()
				{

				}
			}
		}

		abstract public class CConverterDBBase : IConverterPlugin
		{
			/// <summary>
			/// Holds the transaction opened by convert or reverse. ExecuteCommand attaches every
			/// command to it, which OleDb requires while a local transaction is open on the
			/// connection.
			/// </summary>
			public OleDbTransaction m_current_transaction = null;

			abstract protected void _convert(CDatabaseManipulator _db);
			abstract protected void _reverse(CDatabaseManipulator _db);

			protected CConverterDBBase(Version _from, Version _to)
				: base(_from, _to)
			{
			}

			/// <summary>
			/// _forward picks which end must match: the database must be at InputVersion to go
			/// forward and at OutputVersion to go back. A mismatch throws.
			/// </summary>
			protected void baseTest(CDatabaseManipulator _db, bool _forward)
			{
				if (_db == null)
					throw new NullReferenceException();

				if (!_db.isConnected())
					throw new ArgumentException("Database has to be opened", "_db");

				Version cur_version = _db.getDBVersion();
				if (cur_version != (_forward ? InputVersion : OutputVersion))
				{
					string s = "Can't convert database from version: " + cur_version + " to version: " + (_forward ? OutputVersion : InputVersion);
					Exception e = new Exception(s);
					throw e;
				}
			}
			protected OleDbCommand ExecuteCommand(CDatabaseManipulator _db, string _command)
			{
				OleDbConnection conn = _db.OdbObject;
				OleDbCommand oc = new OleDbCommand("", conn);
				oc.Transaction = m_current_transaction;

				oc.CommandType = CommandType.Text;
				oc.CommandText = _command;
				oc.ExecuteNonQuery();

				return oc;
			}
			/// <summary>
			/// The step's SQL and the version update commit or roll back together. The transaction
			/// is also set on _db.Transaction while the step runs, and is cleared on both paths
			/// before the exception is rethrown.
			/// </summary>
			public override void convert(CDatabaseManipulator _db)
			{
				baseTest(_db, true);

				m_current_transaction = _db.OdbObject.BeginTransaction();

				_db.Transaction = m_current_transaction;
				try
				{
					_convert(_db);
					_db.setDBVersion(OutputVersion, m_current_transaction);
					m_current_transaction.Commit();
					m_current_transaction.Dispose();
					m_current_transaction = null;
					_db.Transaction = null;
				}
				catch (Exception e)
				{
					m_current_transaction.Rollback();
					m_current_transaction.Dispose();
					m_current_transaction = null;
					_db.Transaction = null;

					throw;
				}
			}
			/// <summary>
			/// Follows the same pattern as convert, but sets the database version back to
			/// InputVersion.
			/// </summary>
			public override void reverse(CDatabaseManipulator _db)
			{
				baseTest(_db, false);

				m_current_transaction = _db.OdbObject.BeginTransaction();

				try
				{
					_reverse(_db);
					_db.setDBVersion(InputVersion, m_current_transaction);
					m_current_transaction.Commit();
					m_current_transaction.Dispose();
				}
				catch (Exception e)
				{
					m_current_transaction.Rollback();
					m_current_transaction.Dispose();
					throw;
				}
			}
		}
	}

	[DBConverter("0.9.0.0", "1.0.0.0")]
	public class CConverter_0_9_to_1_0 : CDatabaseVersionConverter.CConverterDBBase
	{
		public CConverter_0_9_to_1_0()
			: base(new Version("0.9.0.0"), new Version("1.0.0.0"))
		{
		}
		protected override void _convert(CDatabaseManipulator _db)
		{
			// Creates Transfers with an auto-number key and two foreign keys into BankAccounts,
			// each cascading on update and delete.
			ExecuteCommand(_db, "CREATE TABLE Transfers (Transfer_Id COUNTER CONSTRAINT Transfers_ConstraintPK PRIMARY KEY, description TEXT, [from] INTEGER, [to] INTEGER, [money] DOUBLE, [date] DATETIME)");
			ExecuteCommand(_db, "ALTER TABLE Transfers ADD CONSTRAINT Transactions_ConstraintFrom FOREIGN KEY ([from]) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE CASCADE");
			ExecuteCommand(_db, "ALTER TABLE Transfers ADD CONSTRAINT Transactions_ConstraintTo FOREIGN KEY ([to]) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE CASCADE");
		}
		protected override void _reverse(CDatabaseManipulator _db)
		{
			// Drops both constraints before dropping the table, the reverse of the order they were
			// created in.
			ExecuteCommand(_db, "ALTER TABLE Transfers DROP CONSTRAINT Transactions_ConstraintTo");
			ExecuteCommand(_db, "ALTER TABLE Transfers DROP CONSTRAINT Transactions_ConstraintFrom");
			ExecuteCommand(_db, "DROP TABLE Transfers");
		}
	}
}
