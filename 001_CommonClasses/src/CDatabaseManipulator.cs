/*
 * Reads and writes a personal-finance database of product categories, purchase transactions,
 * incomes, transfers, bank accounts, persons, scheduled transactions and pictures. It does this
 * through an OLE DB connection to a Jet database file. CDatabaseManipulator owns the single
 * connection and an optional shared OleDbTransaction. It keeps three caches (the root category,
 * the category tree and the decoded pictures), and fires parameterless events after changes so
 * views can reload. Nested data classes map table rows. CIncome, CTransfer and
 * ScheduledTransaction also hold their own static load and save helpers, which the outer class
 * calls with its connection. Connect must run after construction and before any query, since it
 * opens the file, upgrades its format and fills the picture cache. Category order lives in a
 * separate ProductOrder table that is kept in step whenever a category is added or moved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using MobileExchangeSchemat;

namespace CommonClasses
{
    /// <summary>
    /// Central data-access object. Most public methods run one or more DBUtil calls against m_odb,
    /// map the rows into the nested classes, and then raise the matching change event.
    /// </summary>
    public class CDatabaseManipulator
    {
        /// <summary>
        /// Target database format. Connect hands this version to CDatabaseVersionConverter and
        /// reports it in the conversion error message.
        /// </summary>
        private const string m_actual_db_format = "1.0.0.3";

        /// <summary>
        /// The bracketed names in these queries, such as [ID] or [_group_id], are the keys of the
        /// KeyValuePair arrays that each caller passes to DBUtil together with the query.
        /// </summary>
        private const string SQL_GET_INCOMES = "SELECT * FROM Income";
        private const string SQL_FIND_INCOME = "SELECT * FROM Income WHERE Income_ID=[ID]";

        private const string SQL_GET_TRANSFERS = "SELECT * FROM Transfers";
        private const string SQL_FIND_TRANSFER = "SELECT * FROM Transfers WHERE Transfer_Id=[ID]";
        /// <summary>
        /// The update is tried first. updateLocalizedText runs the insert below only when this
        /// statement touched no row.
        /// </summary>
        private const string SQL_UPDATE_LOCALIZED_GROUP_NAME = @"UPDATE Localization SET group_name = [_group_name] WHERE group_id=[_group_id] AND language=[_language]";
        /// <summary>
        /// INSERT ... SELECT with no FROM clause inserts one row built from the three named values.
        /// </summary>
        private const string SQL_ADD_LOCALIZED_GROUP_NAME = @"INSERT INTO Localization ( group_id, [language], group_name ) SELECT [_group_id] AS Wyr1, [_language] AS Wyr2, [_group_name] AS Wyr3";
        private const string SQL_GET_VALUE_FROM_CONFIG = "SELECT Val FROM Config WHERE Property=[P]";
        private const string SQL_SET_VALUE_IN_CONFIG = "UPDATE Config SET Val=[V] WHERE Property=[P]";
        private const string SQL_INSERT_VALUE_IN_CONFIG = "INSERT INTO Config (Property, Val) VALUES ( [P], [V])";
        private const string SQL_MODIFY_GROUP = @"UPDATE Groups SET Groups.picture_id = [_picture_id], Groups.comment = [_comment] WHERE (((Groups.group_id)=[_group_id]))";
        /// <summary>
        /// Group 1 is kept because SQL_GET_ROOT reads the root category as group_id 1. Pictures row
        /// 1 is spared in the same way.
        /// </summary>
        private const string SQL_CLEAR_ALL_GROUPS = "DELETE * FROM Groups WHERE group_id<>1";
        private const string SQL_CLEAR_ALL_PICTURES = "DELETE * FROM Pictures WHERE picture_id<>1";
        private const string SQL_CLEAR_ALL_RELATIONS = "DELETE * FROM Relations";
        /// <summary>
        /// Returns the last identity generated on this connection. getAddedId reads it.
        /// </summary>
        private const string SQL_GET_ADDED_ROW_ID = "SELECT @@IDENTITY";
        private const string SQL_GET_BANK_ACCOUNTS = @"SELECT * FROM BankAccounts";
        private const string SQL_GET_PERSONS = @"SELECT * FROM Persons";
        private const string SQL_GET_PICTURE = @"SELECT Pictures.picture FROM Pictures INNER JOIN Groups ON Pictures.picture_id = Groups.picture_id WHERE (((Groups.group_id)=[_group_id]))";
        private const string SQL_GET_NUMBER_PRODUCTS = @"SELECT Count(Groups.group_id) AS PoliczOfgroup_id FROM Groups";
        /// <summary>
        /// Sums price*amount per operation and carries each transaction's date and scheduled flag
        /// along. It is embedded as a subquery in SQL_COST_TRANSACTIONS and SQL_FIND_TRANSACTIONS.
        /// </summary>
        private const string SQL_CENY_ZAKUPOW = @"SELECT Purchase.operation_id, Sum(Purchase!price*Purchase!amount) AS Cena, Transactions.date AS DataZakupow, Transactions.scheduled AS IsScheduled FROM Transactions INNER JOIN Purchase ON Transactions.operation_id = Purchase.operation_id GROUP BY Purchase.operation_id, Transactions.date, Transactions.scheduled";
        /// <summary>
        /// Totals the per-transaction sums over a date range, leaving scheduled transactions out.
        /// </summary>
        private const string SQL_COST_TRANSACTIONS = @"SELECT Sum(Cena) AS SumaOfCena FROM (" + SQL_CENY_ZAKUPOW + ") WHERE (((DataZakupow)>=[_date_start] And (DataZakupow)<=[_date_end] AND IsScheduled=false))";
        private const string SQL_NUMBER_TRANSACTIONS = @"SELECT Count(Transactions.operation_id) AS PoliczOfoperation_id FROM Transactions Where Transactions.scheduled=false";
        private const string SQL_CALCULATE_INCOME_FROM_TIME_RANGE = @"SELECT Sum(Income.IncomeValue) FROM Income WHERE ((Income.date>=[from]) AND (Income.date<=[to]) AND (Income.Transparent=false))";
        private const string SQL_CALCULATE_NUMBER_INCOMES_WITH_TRANSPARENT = @"Select COUNT(*) FROM Income";
        private const string SQL_CALCULATE_NUMBER_INCOMES_WITHOUT_TRANSPARENT = @"Select COUNT(*) FROM Income WHERE Income.Transparent=false";

        /// <summary>
        /// Each row is one purchase line joined to its transaction date, limited to non-scheduled
        /// transactions in the range.
        /// </summary>
        private const string SQL_TRANS_FROM_TIME_FOR_PRODUCT = "SELECT Purchase.*, Transactions.date FROM Purchase INNER JOIN Transactions ON Transactions.operation_id=Purchase.operation_id " +
            " WHERE Transactions.date>=[start_time] AND Transactions.date<=[end_time] AND Transactions.scheduled=false";
        private const string SQL_GET_ROOT = @"SELECT Groups.group_id, Groups.group_name, Groups.comment, Groups.picture_id FROM Groups WHERE (((Groups.group_id)=1))";
        private const string SQL_REMOVE_PURCHASE_FROM_TRANSACTION = @"DELETE Purchase.operation_id FROM Purchase " +
            " WHERE (((Purchase.operation_id)=[_operation_id]))";
        private const string SQL_REMOVE_TRANSACTION = @"DELETE Transactions.operation_id FROM Transactions " +
            " WHERE (((Transactions.operation_id)=[_operation_id]))";
        /// <summary>
        /// The inner join with the per-operation sums means a transaction with no Purchase rows
        /// does not appear in the result.
        /// </summary>
        private const string SQL_FIND_TRANSACTIONS = @"SELECT Transactions.*, CenyZakupow.Cena FROM Transactions INNER JOIN (" + SQL_CENY_ZAKUPOW + ") CenyZakupow ON Transactions.operation_id = CenyZakupow.operation_id WHERE (((Transactions.date)>=[_date_start] And (Transactions.date)<=[_date_end] AND Transactions.scheduled=false))";
        /// <summary>
        /// The id being searched for is passed as cmp_operation_id and compared against each row's
        /// operation_id.
        /// </summary>
        private const string SQL_FIND_TRANSACTION = @"SELECT Transactions.*, [cmp_operation_id] AS Wyr1 FROM Transactions WHERE ((([cmp_operation_id])=[operation_id]))";
        /// <summary>
        /// Joins Groups, Purchase and Transactions. Both Groups and Purchase have a comment column,
        /// so the reader takes them by their table-qualified names.
        /// </summary>
        private const string SQL_GET_PURCHASE = @"SELECT Transactions.operation_id, Groups.*, Purchase.amount, Purchase.price, Purchase.comment " + 
            " FROM Transactions INNER JOIN (Groups INNER JOIN Purchase ON Groups.group_id = Purchase.group_id)  ON Transactions.operation_id = Purchase.operation_id "+
            "WHERE (((Transactions.operation_id)=[_operation_id]))";
        private const string SQL_REPORT_ARTICLES = @"SELECT Transactions.date, Transactions.BankAccount_ID , Transactions.person_id, Purchase.group_id, Purchase.amount, Purchase.price, [price]*[amount] AS Wyr1, Transactions.operation_id FROM Transactions INNER JOIN Purchase ON Transactions.operation_id = Purchase.operation_id WHERE (((Transactions.date)>=[_time_start] And (Transactions.date)<=[_time_end] AND Transactions.scheduled=false)) ";
        private const string SQL_FIND_GROUP = @"SELECT Groups.* FROM Groups WHERE (((Groups.group_id)=[_group_id]))";
        private const string SQL_GET_PRODUCT_ORDER = "SELECT * FROM ProductOrder";
        private const string SQL_SET_PRODUCT_ORDER_DELETE = "DELETE FROM ProductOrder";
        private const string SQL_SET_PRODUCT_ORDER_INSERT = "INSERT INTO ProductOrder VALUES ([prodid], [prodorder])";
        /// <summary>
        /// Relations holds one Parent/Child row per category link. This query reads the parent of
        /// one child.
        /// </summary>
        private const string SQL_K_GET_PARENT = @"SELECT Relations.Parent, Relations.Child  FROM Relations WHERE (((Relations.Child)=[_child]))";
        /// <summary>
        /// Returns the localized group name for one group id and one language key, with the stored
        /// name alongside.
        /// </summary>
        private const string SQL_LOCALIZE_GROUP_NAME = @"SELECT [Localization].[group_name], Groups.group_name AS original_name " +
                                                 " FROM Groups INNER JOIN [Localization] ON Groups.group_id = [Localization].[group_id] " +
                                                 " WHERE ((([Localization].[group_id])=[_group_id]) AND (([Localization].[language])=[_language]))";
        private const string SQL_REL_TREE_CHILD = @"SELECT Relations.Child FROM Relations WHERE (((Relations.Parent)=[value]))";
        /// <summary>
        /// The inner select finds the child ids of [value], and the join turns them into full
        /// Groups rows.
        /// </summary>
        private const string SQL_GET_CHILDREN = @"SELECT Groups.group_id, Groups.group_name, Groups.comment, Groups.picture_id " +
" FROM (SELECT Relations.Child FROM Relations WHERE (((Relations.Parent)=[value]))) _reltreechild INNER JOIN Groups ON [_reltreechild].Child = Groups.group_id";
        private const string SQL_REMOVE_GROUP = @"DELETE Groups.group_id FROM Groups WHERE (((Groups.group_id)=[_group_id]))";
        private const string SQL_READ_ALL_IMAGES = "SELECT * FROM Pictures";
        private const string SQL_CHANGE_TREE = "UPDATE Relations SET Relations.Parent = [_parent] WHERE (((Relations.Child)=[_child]))";
        private const string SQL_REMOVE_FROM_PRODUCT_ORDER = "DELETE FROM ProductOrder WHERE group_id=[productid]";
        private const string SQL_INSERT_TO_PRODUCT_ORDER = "INSERT INTO ProductOrder VALUES([productid], [productorder])";
        /// <summary>
        /// Re-parents every direct child of one category under another.
        /// </summary>
        private const string SQL_MOVE_CHILDREN = "UPDATE Relations SET Parent=[newParent] WHERE Parent=[oldParent]";
        /// <summary>
        /// Moves every purchase line from one category to another.
        /// </summary>
        private const string SQL_MERGE_CHILDREN = "UPDATE Purchase SET group_id=[newParent] WHERE group_id=[oldParent]";
        private const string SQL_GET_SCHEDULED_TRANSACTION_ID = "SELECT transaction_id FROM Scheduled where id=[scheduledId]";
        private const string SQL_GET_ALL_SCHEDULED_TRANSACTIONS = "SELECT id, transaction_id, Pattern, comment, Reminder FROM Scheduled INNER JOIN Transactions ON Scheduled.transaction_id=Transactions.operation_id";
        private const string SQL_GET_SINGLE_SCHEDULED_TRANSACTION = "SELECT id, transaction_id, Pattern, comment, Reminder FROM Scheduled INNER JOIN Transactions ON Scheduled.transaction_id=Transactions.operation_id WHERE Scheduled.id=[_id]";
        private const string SQL_GET_SCHEDULED_STATISTICS = "SELECT [date] FROM SchedulerStat WHERE ScheduledId=[_id]";

        /// <summary>
        /// Report rows keyed by their day. hashReportArticles fills it with one list per distinct
        /// day.
        /// </summary>
        public class CDict : Dictionary<DateTime, LinkedList<CArticlesReport>>
        {
            public CDict()
            {
            }
        }

        /// <summary>
        /// Random-generator bounds for one product, stored as one row of the Generator table by
        /// setGeneratorInfo and read back by getGeneratorInfo.
        /// </summary>
        public class CGeneratorInfo
        {
            public uint m_productid;
            public decimal m_monthly_max;
            public decimal m_monthly_min;
            public decimal m_price_max;
            public decimal m_price_min;
            public bool m_only_integer;
        }
        
        /// <summary>
        /// One category (group) row. m_id is the group_id, and m_name is the name after
        /// localization when it was loaded through getProductTypeDataRow.
        /// </summary>
        public class CProductType
        {
            public String m_name;
            public uint m_id;
            public String m_description;
            public int m_picture_id;
            public CProductType()
            {
            }
            public CProductType(String _name, uint _val, int _pictureid)
            {
                m_name = _name;
                m_id = _val;
                m_picture_id = _pictureid;
            }

            /// <summary>
            /// Returns the display name, so a list of categories shows their names.
            /// </summary>
            public override string ToString()
            {
                return m_name;
            }
        }
        
        /// <summary>
        /// In-memory category tree node. Children are held in order of insertion and each node
        /// links back to its parent. The tree root's m_parent is null.
        /// </summary>
        public class CProductTreeNode
        {
            public List<CProductTreeNode> m_child = new List<CProductTreeNode>();
            public CProductType m_current;
            public CProductTreeNode m_parent;
            public CProductTreeNode(CProductType _pt, CProductTreeNode _parent)
            {
                m_current = _pt;
                m_parent = _parent;
            }
            /// <summary>
            /// Depth-first, pre-order search that returns the first node with the id, or null when
            /// no node in this subtree matches.
            /// </summary>
            public CProductTreeNode findNode(uint _id)
            {
                if (m_current.m_id == _id)
                    return this;
                // Select is lazy, so FirstOrDefault stops searching once a child subtree returns a
                // match.
                return m_child.Select(pt => pt.findNode(_id)).Where(output => output != null).FirstOrDefault();
            }
            /// <summary>
            /// Pre-order list that includes this node itself. For root→A→A1 and root→B it yields
            /// root, A, A1, B.
            /// </summary>
            public List<CProductType> makeFlat()
            {
                List<CProductType> _fl = new List<CProductType>();
                _makeFlat(_fl, this);
                return _fl;
            }
            static private void _makeFlat(List<CProductType> _fl, CProductTreeNode _nd)
            {
                _fl.Add(_nd.m_current);
                foreach (CProductTreeNode nd in _nd.m_child)
                    _makeFlat(_fl, nd);
            }
            /// <summary>
            /// Like findNode, but returns the category data rather than the tree node.
            /// </summary>
            public CProductType findProduct(uint _id)
            {
                CProductTreeNode _f = findNode(_id);
                if (_f != null)
                    return _f.m_current;
                return null;
            }
            /// <summary>
            /// Creates the child node with this node as its parent and appends it after the
            /// existing children.
            /// </summary>
            public CProductTreeNode addChild(CProductType _pt)
            {
                CProductTreeNode nd = new CProductTreeNode(_pt, this);
                m_child.Add(nd);
                return nd;
            }
            /// <summary>
            /// Detaches the found node from its parent's child list. The found node is expected to
            /// have a parent. An unknown id does nothing.
            /// </summary>
            public void remove(uint _id)
            {
                CProductTreeNode nd_rm = findNode(_id);
                if (nd_rm != null)
                {
                    nd_rm.m_parent.m_child.Remove(nd_rm);
                    nd_rm.m_parent = null;
                }
            }
            /// <summary>
            /// Adds the category under the node with the given id. Nothing happens when that id is
            /// not in this subtree.
            /// </summary>
            public void addToTree(CProductType _pt, uint _parent)
            {
                CProductTreeNode nd = findNode(_parent);
                if (nd != null)
                    nd.addChild(_pt);
            }
            
        }
        
        /// <summary>
        /// Header fields of a Transactions row. An id of 0 for bank account or person means the
        /// column was empty.
        /// </summary>
        public class CTransactionInfo
        {
            public uint m_id;
            public String m_comment;
            public DateTime m_time;
            public uint m_bank_account_id;
            public uint m_person_id;
        }
        
        /// <summary>
        /// Transaction plus m_sum, which getTransactionsFromTime fills from the summed price*amount
        /// of its purchases.
        /// </summary>
        public class CTransaction : CTransactionInfo
        {
            /// <summary>
            /// Stored as float, so large totals lose precision compared with the double values used
            /// elsewhere.
            /// </summary>
            public float m_sum;
            public CTransaction()
            {
                
            }
            
        }

        public delegate void DGVoidFunct();
        
        /// <summary>
        /// One purchase line with its category and owning transaction.
        /// </summary>
        public class CArticlesForTransaction
        {
            public float m_amount;
            public float m_price;
            public String m_comment;
            /// <summary>
            /// Both nested objects are created up front. This lets the nested object initializer in
            /// _makeArticleForTransactionFromRow set fields on them directly.
            /// </summary>
            public CProductType m_pt = new CProductType();
            public CTransaction m_tr = new CTransaction();
        }
        
        /// <summary>
        /// One purchase line from reportArticles. m_time is the transaction date cut to midnight.
        /// </summary>
        public class CArticlesReport
        {
            public DateTime m_time;
            public uint m_product_id;
            public uint m_transaction_id;
            public float m_amount;
            public float m_price;
            public uint m_bank_account_id;
            public uint m_person_id;
        }
        
        /// <summary>
        /// One BankAccounts row. The strings default to empty so that an unset field is written as
        /// an empty string, not null.
        /// </summary>
        public class CBankAccount
        {
            public uint m_account_id;
            public string m_display_name = String.Empty;
            public string m_bank_name = String.Empty;
            public string m_account_number = String.Empty;
            public uint m_person_id;
        }

        /// <summary>
        /// One Persons row.
        /// </summary>
        public class CPerson
        {
            public uint m_person_id;
            public string m_display_name = String.Empty;
            public string m_extra_data = String.Empty;
        }
        
        /// <summary>
        /// One Income row together with its static load and save helpers. m_date defaults to today.
        /// </summary>
        public class CIncome
        {
            public uint m_income_id;
            public DateTime m_date = System.DateTime.Today;
            public uint m_account_id;
            public uint m_person_id;
            public double m_value;
            public bool m_transparent;
            public string m_description;

            /// <summary>
            /// Maps an Income row. Income_ID is unboxed as int and then cast, so it must not be
            /// DBNull. Nullable columns go through the DBUtil converters.
            /// </summary>
            public static CIncome createFromRow(DataRow _row)
            {
                return new CIncome { m_income_id = (uint)(int)_row["Income_ID"],
                                     m_account_id = CommonClasses.DBUtil.getUintFromDB(_row["BankAccount_ID"]),
                                     m_value = (double)_row["IncomeValue"],
                                     m_person_id = CommonClasses.DBUtil.getUintFromDB(_row["Person_ID"]),
                                     m_date = (DateTime)_row["date"],
                                     m_transparent = CommonClasses.DBUtil.getBoolFromDB(_row["Transparent"]),
                                     m_description = CommonClasses.DBUtil.getStringFromDB(_row["Description"])
                };
            }

            /// <summary>
            /// Loads every income. An empty result set gives an empty list.
            /// </summary>
            internal static List<CIncome> getIncomes(OleDbConnection _odb, OleDbTransaction transaction)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_GET_INCOMES, transaction, null);
                List<CIncome> il = new List<CIncome>();
                if (CommonClasses.DBUtil.isDataInDataset(ds))
                {
                    il.AddRange(ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(row => createFromRow(row)));
                }
                return il;
            }

            /// <summary>
            /// Returns the matching income, or null when no row has that id.
            /// </summary>
            internal static CIncome findIncome(OleDbConnection _odb, uint _id, OleDbTransaction transaction)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_FIND_INCOME, transaction, new object[] { new KeyValuePair<String, uint>("ID", _id) });
                CIncome income = null;
                if (CommonClasses.DBUtil.isDataInDataset(ds))
                {
                    income = createFromRow(ds.Tables[0].Rows[0]);
                }
                return income;
            }

            private static String getTableName() { return "Income"; }

            /// <summary>
            /// Builds the column list shared by insert and update. On insert it returns what
            /// addRowToTable returns; on update it returns 0.
            /// </summary>
            private static uint _manage(OleDbConnection _odb, CIncome _income, bool _update)
            {
                uint inserted = 0;
                List<KeyValuePair<String, Object>> _list = new List<KeyValuePair<String, Object>>();
                // An id of 0 means no account, so the column is left out of the list.
                if (_income.m_account_id > 0)
                    _list.Add(new KeyValuePair<String, Object>("BankAccount_ID", _income.m_account_id));
                _list.Add(new KeyValuePair<String, Object>("IncomeValue", _income.m_value));
                if (_income.m_person_id > 0)
                    _list.Add(new KeyValuePair<String, Object>("Person_ID", _income.m_person_id));
                // Only the calendar day is stored: the time of day is dropped before writing.
                _list.Add(new KeyValuePair<String, Object>("date", new DateTime(_income.m_date.Year, _income.m_date.Month, _income.m_date.Day)));
                _list.Add(new KeyValuePair<String, Object>("Transparent", _income.m_transparent));
                _list.Add(new KeyValuePair<String, Object>("Description", _income.m_description));
                // _update selects updateRowInTable keyed on Income_ID, using m_income_id.
                if (!_update)
                {
                    inserted = CommonClasses.DBUtil.addRowToTable(_odb, getTableName(), _list);
                }
                else CommonClasses.DBUtil.updateRowInTable(_odb, getTableName(), _list, _income.m_income_id, "Income_ID");
                return inserted;
            }

            /// <summary>
            /// These thin wrappers let the outer class's addIncome, updateIncome and removeIncome
            /// pass in its own connection.
            /// </summary>
            internal static uint addIncome(OleDbConnection _odb, CIncome _income)
            {
                return _manage(_odb, _income, false);
            }

            internal static void updateIncome(OleDbConnection _odb, CIncome _income)
            {
                _manage(_odb, _income, true);
            }

            internal static void removeIncome(OleDbConnection _odb, uint _id)
            {
                CommonClasses.DBUtil.removeRowFromTable(_odb, getTableName(), _id, "Income_ID");
            }

        }

        /// <summary>
        /// One Scheduled row joined to its template transaction. The fields are set only through
        /// createFromRow, so instances are read-only to callers.
        /// </summary>
        public class ScheduledTransaction
        {
            private uint m_scheduled_id;
            private string m_description;
            private string m_pattern;
            private uint m_transaction_id;
            private CommonClasses.Reminder m_reminder;

            public string Description { get { return m_description; } }
            public uint ScheduledId { get { return m_scheduled_id;  } }
            public uint TransactionId { get { return m_transaction_id; }  }
            public string Pattern { get { return m_pattern; }  }
            public Reminder Reminder { get { return m_reminder;  } }

            /// <summary>
            /// Loads every Scheduled row that has a matching Transactions row. The inner join drops
            /// any schedule without one.
            /// </summary>
            internal static List<ScheduledTransaction> getAllScheduledTransactions(OleDbConnection _odb, OleDbTransaction transaction)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_GET_ALL_SCHEDULED_TRANSACTIONS, transaction, null);
                List<ScheduledTransaction> il = new List<ScheduledTransaction>();
                if (CommonClasses.DBUtil.isDataInDataset(ds))
                {
                    il.AddRange(ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(row => createFromRow(row)));
                }
                return il;
            }

            /// <summary>
            /// Returns null when the schedule id has no row.
            /// </summary>
            internal static ScheduledTransaction getScheduledTransaction(uint _id, OleDbConnection _odb, OleDbTransaction trans)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_GET_SINGLE_SCHEDULED_TRANSACTION, trans, new object[] { new KeyValuePair<String, uint>("_id", _id) });
                if (!CommonClasses.DBUtil.isDataInDataset(ds))
                    return null;
                DataRow row = ds.Tables[0].Rows[0];
                return createFromRow(row);
            }

            /// <summary>
            /// Execution dates logged in SchedulerStat for one schedule. A row whose date converts
            /// to no value is skipped.
            /// </summary>
            internal static List<DateTime> getStatistics(uint _id, OleDbConnection _odb, OleDbTransaction trans)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_GET_SCHEDULED_STATISTICS, trans, new object[] { new KeyValuePair<String, uint>("_id", _id) });
                List<DateTime> retv = new List<DateTime>();
                if (CommonClasses.DBUtil.isDataInDataset(ds))
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DateTime? dt = CommonClasses.DBUtil.getDateTimeFromDB(ds.Tables[0].Rows[i][0]);
                        if (dt.HasValue)
                            retv.Add(dt.Value);
                    }
                }
                return retv;
            }
            
            /// <summary>
            /// Reads a Reminder from its stored string. An empty string gives a default Reminder
            /// instead of a parse.
            /// </summary>
            internal static ScheduledTransaction createFromRow(DataRow _row)
            {
                ScheduledTransaction retv = new ScheduledTransaction();
                retv.m_scheduled_id = CommonClasses.DBUtil.getUintFromDB(_row["id"]);
                retv.m_pattern = CommonClasses.DBUtil.getStringFromDB(_row["Pattern"]);
                retv.m_transaction_id = CommonClasses.DBUtil.getUintFromDB(_row["transaction_id"]);
                retv.m_description = CommonClasses.DBUtil.getStringFromDB(_row["comment"]);
                String reminderStr = CommonClasses.DBUtil.getStringFromDB(_row["Reminder"]);
                retv.m_reminder = reminderStr.Length > 0 ? CommonClasses.Reminder.fromString(reminderStr) : new CommonClasses.Reminder();
                return retv;
            }

            /// <summary>
            /// A _scheduledId of 0 inserts a new row and returns what addRowToTable returns. Any
            /// other id updates that row and returns the same id.
            /// </summary>
            internal static uint addOrUpdateScheduledTransaction(OleDbConnection _odb, uint _scheduledId, uint _transactionId, String period, Reminder _reminder)
            {
                List<KeyValuePair<String, Object>> _list = new List<KeyValuePair<String, Object>>();
                _list.Add(new KeyValuePair<String, Object>("transaction_id", _transactionId));
                _list.Add(new KeyValuePair<String, Object>("Pattern", period));
                _list.Add(new KeyValuePair<String, Object>("Reminder", _reminder.StringRepresentation));
                uint scheduledId = _scheduledId;
                // Zero is treated as the marker for a new schedule.
                if (_scheduledId != 0)
                {
                    CommonClasses.DBUtil.updateRowInTable(_odb, "Scheduled", _list, _scheduledId, "id");
                }
                else
                {
                    scheduledId = CommonClasses.DBUtil.addRowToTable(_odb, "Scheduled", _list);
                }
                return scheduledId;
            }
        }

        /// <summary>
        /// One Transfers row moving money between two bank accounts. Public fields and properties
        /// expose the same values.
        /// </summary>
        public class CTransfer
        {
            public uint transferId;
            public String description;
            public uint accountFrom;
            public uint accountTo;
            public double money;
            public DateTime date = System.DateTime.Now;
            public uint TransferId
            {
                get { return transferId; }
                set { transferId = value; }
            }
            public String Description
            {
                get { return description; }
                set { description = value; }
            }
            public uint AccountFrom
            {
                get { return accountFrom; }
                set { accountFrom = value; }
            }
            public uint AccountTo
            {
                get { return accountTo; }
                set { accountTo = value; }
            }
            public double Money
            {
                get { return money; }
                set { money = value; }
            }
            public DateTime Date
            {
                get { return date; }
                set { date = value; }
            }

            /// <summary>
            /// Maps a Transfers row. Transfer_Id is unboxed as int, while "from" and "to" may be
            /// DBNull and then read as 0.
            /// </summary>
            public static CTransfer createFromRow(DataRow _row)
            {
                return new CTransfer
                {
                    TransferId = (uint)(int)_row["Transfer_Id"],
                    accountFrom = CommonClasses.DBUtil.getUintFromDB(_row["from"]),
                    accountTo = CommonClasses.DBUtil.getUintFromDB(_row["to"]),
                    Date = (DateTime)_row["date"],
                    Money = (double)_row["money"],
                    Description = CommonClasses.DBUtil.getStringFromDB(_row["description"])
                };
            }

            private static String getTableName() { return "Transfers"; }

            /// <summary>
            /// Loads every transfer. An empty result set gives an empty list.
            /// </summary>
            internal static List<CTransfer> getTransfers(OleDbConnection _odb, OleDbTransaction transaction)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_GET_TRANSFERS, transaction, null);
                List<CTransfer> il = new List<CTransfer>();
                if (CommonClasses.DBUtil.isDataInDataset(ds))
                {
                    il.AddRange(ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(row => createFromRow(row)));
                }
                return il;
            }

            /// <summary>
            /// Returns the matching transfer, or null when the id has no row.
            /// </summary>
            internal static CTransfer findTransfer(OleDbConnection _odb, uint _id, OleDbTransaction transaction)
            {
                DataSet ds = CommonClasses.DBUtil.executeQuery(_odb, SQL_FIND_TRANSFER, transaction, new object[] { new KeyValuePair<String, uint>("ID", _id) });
                CTransfer transfer = null;
                if (CommonClasses.DBUtil.isDataInDataset(ds))
                {
                    transfer = createFromRow(ds.Tables[0].Rows[0]);
                }
                return transfer;
            }

            /// <summary>
            /// Shared insert and update. Zero account ids are omitted and the date is cut to the
            /// day, as in CIncome._manage. On update it returns 0.
            /// </summary>
            private static uint _manage(OleDbConnection _odb, CTransfer _transfer, bool _update)
            {
                uint inserted = 0;
                List<KeyValuePair<String, Object>> _list = new List<KeyValuePair<String, Object>>();
                if (_transfer.AccountFrom > 0)
                    _list.Add(new KeyValuePair<String, Object>("from", _transfer.AccountFrom));
                if (_transfer.AccountTo > 0)
                    _list.Add(new KeyValuePair<String, Object>("to", _transfer.AccountTo));
                _list.Add(new KeyValuePair<String, Object>("date", new DateTime(_transfer.Date.Year, _transfer.Date.Month, _transfer.Date.Day)));
                _list.Add(new KeyValuePair<String, Object>("money", _transfer.Money));
                _list.Add(new KeyValuePair<String, Object>("description", _transfer.Description));
                if (!_update)
                {
                    inserted = CommonClasses.DBUtil.addRowToTable(_odb, getTableName(), _list);
                }
                else CommonClasses.DBUtil.updateRowInTable(_odb, getTableName(), _list, _transfer.TransferId, "Transfer_Id");
                return inserted;
            }

            internal static uint addTransfer(OleDbConnection _odb, CTransfer _transfer)
            {
                return _manage(_odb, _transfer, false);
            }

            internal static void updateTransfer(OleDbConnection _odb, CTransfer _transfer)
            {
                _manage(_odb, _transfer, true);
            }

            internal static void removeTransfer(OleDbConnection _odb, uint _id)
            {
                CommonClasses.DBUtil.removeRowFromTable(_odb, getTableName(), _id, "Transfer_Id");
            }
        }

        /// <summary>
        /// Sum for one direct child category, as filled in by subtypeReportArticles.
        /// </summary>
        public class CSumProductInfo
        {
            public double m_sum;
            public CProductType m_product;
        }

        /// <summary>
        /// Bundles the arguments of _addTransaction. Update chooses an update keyed on Transid over
        /// an insert.
        /// </summary>
        public class AddTransactionParameter
        {
            public System.DateTime Dt { get; set; }
            public uint Transid { get; set; }
            public string Comment { get; set; }
            public uint BankaccountId { get; set; }
            public uint PersonId { get; set; }
            public bool Scheduled { get; set; }
            public bool Pending { get; set; }
            public bool Update { get; set; }
            public bool Callevent { get; set; }
        }

        // informacja o typie cyklu zdarzen slyszalnych przez uzytkownika.
        public event DGVoidFunct EventListOfArticlesHasChanged;
        /// <summary>
        /// Each event is raised after the matching data has changed. Handlers take no arguments and
        /// must reload what they show.
        /// </summary>
        public event DGVoidFunct EventListTransactionsChanged;
        public event DGVoidFunct EventListBankAccountsChanged;
        public event DGVoidFunct EventListPersonsChanged;
        public event DGVoidFunct EventListIncomesChanged;
        public event DGVoidFunct EventListTransfersChanged;
        /// <summary>
        /// Culture used to pick category name translations and to store new ones. It falls back to
        /// the current culture when the constructor receives null.
        /// </summary>
        protected CultureInfo m_language_info;
        /// <summary>
        /// The live connection. It is null after close or after setConnectionSource with an empty
        /// name.
        /// </summary>
        public OleDbConnection OdbObject { get { return m_odb; } }
        /// <summary>
        /// Optional transaction passed to most queries. Some methods (product order, localized
        /// text, getTransactionsFromTimeForProduct, mergeProductCategories) pass null instead.
        /// </summary>
        public OleDbTransaction Transaction { get; set; }

        /// <summary>
        /// Cached category tree. It is rebuilt on demand after _callEventListOfArticlesHasChanged
        /// or setConnectionSource clears it.
        /// </summary>
        CProductTreeNode m_cached_products_tree;
        /// <summary>
        /// Cached root category. Only close clears it.
        /// </summary>
        CProductType m_root_object;
        /// <summary>
        /// The connection is built by setConnectionSource but only opened by Connect.
        /// </summary>
        OleDbConnection m_odb;
        /// <summary>
        /// Decoded pictures keyed by picture_id. Connect fills it, _addImage adds to it and
        /// setConnectionSource clears it.
        /// </summary>
        Dictionary<int, System.Drawing.Image> m_images = new Dictionary<int,Image>();

        // konstruktory.
        public CDatabaseManipulator(String _name, CultureInfo _localization)
        {
            // Only builds the connection object; the file is not opened until Connect is called.
            m_language_info = _localization ?? System.Globalization.CultureInfo.CurrentCulture;
            setConnectionSource(_name);
        }

        /// <summary>
        /// Opens the file and converts it to the current format, then loads pictures and fires the
        /// change events.
        /// </summary>
        public void Connect()
        {
            Connect(false);
        }

        /// <summary>
        /// With _no_convert true it only opens the connection: no format conversion, no picture
        /// loading and no events. getDBVersion(String) relies on this.
        /// </summary>
        public void Connect(bool _no_convert)
        {
            try
            {
                // Opening an already open connection would throw, so it is opened only when it is
                // not already open.
                if (m_odb.State != ConnectionState.Open)
                    m_odb.Open();
                // conversion

                try
                {
                    if (!_no_convert)
                    {
                        CDatabaseVersionConverter conv = new CDatabaseVersionConverter(this);
                        // Both a version that cannot be converted and a failed conversion throw
                        // into the catch below. That catch shows a message and closes the
                        // database.
                        if (conv.canConvert(new Version(m_actual_db_format)))
                        {
                            if (!conv.convert(new Version(m_actual_db_format)))
                                throw (new Exception());                            
                        }
                        else throw (new Exception());                        
                    }
                }
                catch (Exception)
                {
                    // The message shows the stored Version property next to the target format.
                    // getDBConfigProperty still works here because the connection has not been
                    // closed yet.
                    TextLocalization _l = new TextLocalization("CommonClasses.CommonClassesRes", null);
                    String mex = String.Format(_l.getText("DatabaseConversionError"), getDBConfigProperty("Version"), m_actual_db_format);
                    MessageBox.Show(mex);
                    close();
                    return;
                }

                // Pictures are decoded only after a successful conversion. The events then tell
                // every listener to reload from the newly opened file.
                if (!_no_convert)
                {
                    m_images = readAllImages();
                    _callEventListOfArticlesHasChanged();
                    _callEventListTransactionsHasChanged();
                    _callEventListPersonsChanged();
                    _callEventListBankAccountsChanged();
                }

            }
            catch (Exception e)
            {
                TextLocalization _l = new TextLocalization("CommonClasses.CommonClassesRes", null);
                String ex = _l.getText("DatabaseConnectionError");
                MessageBox.Show(ex + e.Message);
            }
        }

        // zamyka plik bazy.
        public void close()
        {
            // The root and tree caches are dropped, and the connection is closed and released
            // through setConnectionSource.
            m_cached_products_tree = null;
            m_root_object = null;
            setConnectionSource("");
        }

        // zmienia tekst w wielu j臋zykach.
        // w przypadku j臋zyka nieobecnego w bazie to s膮 dodawane informacje.
        public void updateLocalizedText(String _newtext, uint _id, String _language)
        {
            // The name is written under the given language key. When no translation row exists for
            // that group and language yet, one is inserted.
            int row_updated = CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_UPDATE_LOCALIZED_GROUP_NAME, null, new object[] { new KeyValuePair<String, String>("_group_name", _newtext),
                                                                                new KeyValuePair<String, Int32>("_group_id", (int)_id),
                                                                                new KeyValuePair<String, String>("_language", _language),});
            if (row_updated == 0)
            {
                CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_ADD_LOCALIZED_GROUP_NAME, null, new object[] { new KeyValuePair<String, Int32>("_group_id", (int)_id),
                                                                             new KeyValuePair<String, String>("_language", _language),
                                                                             new KeyValuePair<String, String>("_group_name", _newtext)});
            }
        }

        /// <summary>
        /// Writes the Version config property outside any transaction.
        /// </summary>
        public virtual void setDBVersion(Version _version)
        {
            setDBVersion(_version, null);
        }

        public virtual void setDBVersion(Version _version, OleDbTransaction _current_transaction)
        {
            setDBConfigProperty("Version", _version.ToString(), _current_transaction);
        }


        /// <summary>
        /// The income add, update and remove wrappers each raise EventListIncomesChanged after the
        /// change.
        /// </summary>
        public uint addIncome(CIncome _income)
        {
            uint _value = CIncome.addIncome(m_odb, _income);
            _callEventListIncomeChanged();
            return _value;
        }

        public void updateIncome(CIncome _income)
        {
            CIncome.updateIncome(m_odb, _income);
            _callEventListIncomeChanged();
        }
        
        public void removeIncome(uint _id)
        {
            CIncome.removeIncome(m_odb, _id);
            _callEventListIncomeChanged();
        }


        /// <summary>
        /// The transfer add, update and remove wrappers each raise EventListTransfersChanged after
        /// the change.
        /// </summary>
        public uint addTransfer(CTransfer _transfer)
        {
            uint _value = CTransfer.addTransfer(m_odb, _transfer);
            _callEventListTransferChanged();
            return _value;
        }

        public void updateTransfer(CTransfer _transfer)
        {
            CTransfer.updateTransfer(m_odb, _transfer);
            _callEventListTransferChanged();
        }

        public void removeTransfer(uint _id)
        {
            CTransfer.removeTransfer(m_odb, _id);
            _callEventListTransferChanged();
        }
        //--------------------------------

        public void setGeneratorInfo(CGeneratorInfo _gi)
        {
            // Replaces the generator row for one product: the old row is deleted first and a new
            // one inserted, both on the Transaction property.
            OleDbCommand _command = new OleDbCommand("", m_odb);

            _command.CommandType = CommandType.Text;
            _command.Transaction = Transaction;

            // The product id is joined into the text of the query rather than passed as a
            // parameter.
            _command.CommandText = "DELETE FROM Generator WHERE product_id=" + _gi.m_productid;
            _command.ExecuteNonQuery();

            // OLE DB binds ? placeholders by position, so the AddWithValue calls must stay in the
            // same order as the column list, not the order of the C# fields.
            _command.CommandText = "INSERT INTO Generator(product_id,month_quantity_max,only_integer,month_quantity_min,price_min, price_max) VALUES (?,?,?,?,?,?)";
            _command.Parameters.AddWithValue("@product_id", _gi.m_productid);
            _command.Parameters.AddWithValue("@month_quantity_max", (double)_gi.m_monthly_max);
            _command.Parameters.AddWithValue("@only_integer", _gi.m_only_integer);
            _command.Parameters.AddWithValue("@month_quantity_min", (double)_gi.m_monthly_min);
            _command.Parameters.AddWithValue("@price_min", (double)_gi.m_price_min);
            _command.Parameters.AddWithValue("@price_max", (double)_gi.m_price_max);

            _command.ExecuteNonQuery();
        }

        //--------------------------------------
        public String getDBConfigProperty(String _property)
        {
            // Returns an empty string when the query throws. getDBVersion turns an empty value
            // into an exception from the Version constructor.
            String val = "";
            try
            {
                val = CommonClasses.DBUtil.executeScalar<String>(m_odb, SQL_GET_VALUE_FROM_CONFIG, Transaction, new Object[] { new KeyValuePair<String, String>("P", _property) });
            }
            catch (Exception)
            {

            }
            return val;
        }

        public void setDBConfigProperty(String _property, String _value, OleDbTransaction _current_transaction)
        {
            // The flag is true when the update changed at least one row. It stays false when the
            // update changed no row or threw, and in both cases the insert is tried.
            bool no_rows_modified = false;
            try
            {
                // Updates, or else inserts, in the given transaction. Errors in both steps are
                // ignored.
                no_rows_modified = CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_SET_VALUE_IN_CONFIG, _current_transaction, new Object[] { new KeyValuePair<String, String>("V", _value), new KeyValuePair<String, String>("P", _property) }) > 0;
            }
            catch (Exception)
            {

            }
            try
            {
                if (!no_rows_modified)
                    CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_INSERT_VALUE_IN_CONFIG, _current_transaction, new Object[] { new KeyValuePair<String, String>("P", _property), new KeyValuePair<String, String>("V", _value) });
            }
            catch (Exception)
            {
            }
        }
 
        //-------------------------------------------------
        // importuje bazy z XML'a dla aplikacji andmoblish
        public bool importExternalData(string _filename)
        {
            // Opens the file read-only and hands the stream to the stream overload.
            using (FileStream __fs = new FileStream(_filename, FileMode.Open, FileAccess.Read))
                return importExternalData(__fs);
        }

        public bool importExternalData(System.IO.Stream _s)
        {
            // Returns false when the stream could not be turned into a CExportOperations object.
            MobileExchangeSchemat.CExportOperations values = MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CExportOperations>.load(_s);
            if (values == null)
                return false;
            return importExternalData(values);
        }

        /// <summary>
        /// Merges data exported by the mobile app into this database: new categories, transactions
        /// with their purchases, and incomes. It returns false only when the category check fails,
        /// and in that case nothing is written.
        /// </summary>
        public bool importExternalData(MobileExchangeSchemat.CExportOperations _ex)
        {
            List<String> _err_log = new List<string>();
            MobileExchangeSchemat.CExportOperations values = _ex;

            // Maps each category id from the file to the id the category gets in this database.
            Dictionary<uint, uint> map_oldids = new Dictionary<uint, uint>();
            // Existing accounts and persons, used to zero out references that do not exist here.
            Dictionary<uint, CBankAccount> map_acc_ids = getBankAccounts().ToDictionary(v => v.m_account_id, v => v);
            Dictionary<uint, CPerson> map_per_ids = getPersons().ToDictionary(v => v.m_person_id, v => v);
            {
                Dictionary<uint, MobileExchangeSchemat.CCategory> default_categories = new Dictionary<uint,CCategory>();
                bool no_errors = true;
                bool default_cat_err = false;
                // A default category counts as matching only if this database has a category with
                // the same id and the same (localized) name.
                foreach (CCategory ct in values.m_def_categories)
                {
                    CDatabaseManipulator.CProductType pt = this.getProductTypeById(ct.m_id);
                    if (pt != null && pt.m_name == ct.m_category_name)
                        default_categories.Add(ct.m_id, ct);
                    else
                        default_cat_err = true;                    
                }
                // Throws on duplicate ids among the added categories in the file.
                var new_categories = values.m_added_categories.ToDictionary(ct=>ct.m_id);
                // The purchase check runs only when some default category did not match. It
                // rejects the import if any purchase refers to an id that is neither a matching
                // default nor an added category.
                if (default_cat_err)
                {
                    foreach (MobileExchangeSchemat.CTransaction _tr in values.m_added_transactions)
                    {
                        List<MobileExchangeSchemat.CTransaction.CBuy> buys = _tr.m_buys;
                        if (!buys.All(buy => default_categories.ContainsKey(buy.m_id) || new_categories.ContainsKey(buy.m_id)))
                        {
                            no_errors = false;
                            break;
                        }
                    }                
                }
                if (!no_errors)
                    return false;
            }

            // Categories are added in file order. A parent id resolves to a new id only when that
            // parent was added earlier in this loop; otherwise it is used as an existing database
            // id.
            foreach (CCategory ct in values.m_added_categories)
            {
                uint parent = ct.m_parent;
                uint newparent;
                if (!map_oldids.TryGetValue(parent, out newparent))
                    newparent = parent;
                // addGroup fires the articles-changed event for each category added.
                uint id = this.addGroup(ct.m_category_name, ct.m_category_description, newparent, 0);
                map_oldids.Add(ct.m_id, id);
            }
            foreach (MobileExchangeSchemat.CTransaction tr in values.m_added_transactions)
            {
                uint bankid = tr.m_bank_id;
                uint personid = tr.m_person_id;
                // A missing account or person is recorded in the local log and the reference is
                // dropped by setting it to 0.
                if (bankid != 0 && !map_acc_ids.ContainsKey(bankid))
                {
                    _err_log.Add("Can't find bank account of ID: " + bankid);
                    bankid = 0;
                }
                if (personid != 0 && !map_per_ids.ContainsKey(personid))
                {
                    _err_log.Add("Can't find person of ID: " + personid);
                    personid = 0;
                }
                // Transactions are written without events and as neither scheduled nor pending.
                uint transactionid = this.addTransaction(tr.m_time, tr.m_description, bankid, personid, false, false, false);
                foreach (MobileExchangeSchemat.CTransaction.CBuy b in tr.m_buys)
                {
                    uint id;
                    // A purchase keeps its file id unless that id belonged to a category added
                    // above.
                    if (!map_oldids.TryGetValue(b.m_id, out id))
                        id = b.m_id;
                    this.addPurchase(transactionid, id, b.m_price, b.m_amount, b.m_description, false);                    
                }
            }
            // Each income goes through addIncome, which raises the income event once per row.
            foreach (MobileExchangeSchemat.CIncome inc in values.m_incomes)
            {
                uint bankid = inc.m_bank_id;
                uint personid = inc.m_person_id;
                if (bankid != 0 && !map_acc_ids.ContainsKey(bankid))
                {
                    _err_log.Add("Can't find bank account of ID: " + bankid);
                    bankid = 0;
                }
                if (personid != 0 && !map_per_ids.ContainsKey(personid))
                {
                    _err_log.Add("Can't find person of ID: " + personid);
                    personid = 0;
                }
                CIncome ic = new CIncome();
                ic.m_date = inc.m_time;
                ic.m_account_id = bankid;
                ic.m_description = inc.m_description; 
                ic.m_person_id = personid;
                ic.m_transparent = inc.IsTransparent;
                ic.m_value = inc.value;
                this.addIncome(ic);
            }
            // Each change event is fired once at the end, and only when its kind of data was
            // imported.
            if(values.m_added_categories.Count > 0)
                _callEventListOfArticlesHasChanged();
            if(values.m_added_transactions.Count > 0)
                _callEventListTransactionsHasChanged();
            return true;
        }

        //------------------------------------------------

        public virtual Version getDBVersion()
        {
            // Parses the stored Version property. An empty or malformed value makes the Version
            // constructor throw.
            return new Version(getDBConfigProperty("Version"));
        }

        /// <summary>
        /// Reads a file's format version without converting it: a temporary instance connects with
        /// _no_convert and is always closed in finally.
        /// </summary>
        public static Version getDBVersion(String _filename)
        {
            var _tmp = new CDatabaseManipulator(_filename, null);
            _tmp.Connect(true);
            try
            {
                return _tmp.getDBVersion();
            }
            finally
            {
                _tmp.close();
            }
        }

        // dodaje bank account. na wejsciu jest wypelniona klasa. obstalone cos nie wypelnione sie czysci.
        public uint addBankAccount(CBankAccount _acc)
        {
            // A person id of 0 is left out of the written columns. The method returns what
            // addRowToTable returns and raises EventListBankAccountsChanged.
            return _manageBankAccounts(_acc, false);
        }

        // dodaje osobe. na wejsciu jest wypelniona klasa. obstalone cos nie wypelnione sie czysci.
        public uint addPerson(CPerson _person)
        {
            return _managePersonList(_person, false);
        }

        public void updateBankAccount(CBankAccount _acc)
        {
            _manageBankAccounts(_acc, true);
        }

        public void updatePerson(CPerson _person)
        {
            _managePersonList(_person, true);
        }

        public void removeBankAccount(uint _accountid)
        {
            // Deletes only the BankAccounts row. Transactions and incomes that point at it are
            // left as they are.
            CommonClasses.DBUtil.removeRowFromTable(m_odb, "BankAccounts", _accountid, "Account_ID");
            _callEventListBankAccountsChanged();
        }

        public void removePerson(uint _personid)
        {
            CommonClasses.DBUtil.removeRowFromTable(m_odb, "Persons", _personid, "person_id");
            _callEventListPersonsChanged();
        }

        // dodaje grupe. zwraca id dodane.
        public uint addGroup(String _name, String _desc, uint _parent, uint _picture_id)
        {
            // Adds the category as the last child of _parent and raises the articles event.
            return _addGroup(_name, _desc, _parent, _picture_id, true);
        }

        public void modifyGroup(uint _groupid, String _name, String _desc, uint _picture_id)
        {
            // A picture id of 0 is stored as DBNull. The name is not changed in Groups; it goes
            // into the Localization table for the current culture.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_MODIFY_GROUP, Transaction, new object[] { new KeyValuePair<String, CommonClasses.DBUtil.DBCustomValue>("_picture_id", new CommonClasses.DBUtil.DBCustomValue { Type = System.Data.OleDb.OleDbType.BSTR, Value = (_picture_id > 0 ? (Object)_picture_id : System.DBNull.Value) }),
                                                                        new KeyValuePair<String, String>("_comment", _desc),
                                                                        new KeyValuePair<String, Int32>("_group_id", (int)_groupid)
            });
            updateLocalizedText(_name, _groupid, m_language_info.Name);
            _callEventListOfArticlesHasChanged();
        }

        public void clearAllGroups()
        {
            // Deletes every category, picture and relation except group 1 and picture 1. This
            // leaves an empty tree under the root.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_CLEAR_ALL_GROUPS, Transaction, null);
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_CLEAR_ALL_PICTURES, Transaction, null);
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_CLEAR_ALL_RELATIONS, Transaction, null);
            _callEventListOfArticlesHasChanged();
        }

        // zwraca id ostatnio dodanej grupy.
        public uint getAddedId()
        {
            // Gives the identity produced by the last insert on this connection, cast from Int32.
            return (uint)CommonClasses.DBUtil.executeScalar<Int32>(m_odb, SQL_GET_ADDED_ROW_ID, Transaction, null);
        }

        public virtual bool isConnected()
        {
            // False both after close, when the connection is null, and before Connect has opened
            // it.
            if (m_odb == null) return false;
            return m_odb.State == ConnectionState.Open;
        }


        public CDatabaseManipulator.CGeneratorInfo getGeneratorInfo(uint _productid)
        {
            // The product id is joined into the query text. The adapter runs the query on the
            // Transaction property.
            OleDbDataAdapter odb = new OleDbDataAdapter(new OleDbCommand("", m_odb) { Transaction = Transaction, CommandType = CommandType.Text, CommandText = "SELECT * FROM Generator WHERE product_id=" + _productid });
            DataSet ds = new DataSet();
            CDatabaseManipulator.CGeneratorInfo ret = null;
            // Returns null when the product has no generator row.
            if (odb.Fill(ds) != 0)
            {
                ret = new CDatabaseManipulator.CGeneratorInfo();
                DataRow row = ds.Tables[0].Rows[0];
                // The columns are unboxed as double and then converted to decimal, mirroring the
                // double values written by setGeneratorInfo.
                ret.m_monthly_max = (decimal)(double)row["month_quantity_max"];
                ret.m_monthly_min = (decimal)(double)row["month_quantity_min"];
                ret.m_only_integer = (bool)row["only_integer"];
                ret.m_price_min = (decimal)(double)row["price_min"];
                ret.m_price_max = (decimal)(double)row["price_max"];
                ret.m_productid = _productid;
            }
            return ret;
        }

        public List<CBankAccount> getBankAccounts()
        {
            var dataset = CommonClasses.DBUtil.executeQuery(m_odb, SQL_GET_BANK_ACCOUNTS, Transaction, null);
            List<CBankAccount> outp = new List<CBankAccount>();
            // A result without tables gives an empty list.
            if (dataset.Tables.Count > 0)
            {
                foreach (DataRow dr in dataset.Tables[0].Rows)
                {
                    var tmpobj = new CBankAccount();
                    tmpobj.m_account_id = (uint)(int)dr["Account_ID"];
                    tmpobj.m_display_name = CommonClasses.DBUtil.getStringFromDB(dr["Alias_Name"]);
                    tmpobj.m_bank_name = CommonClasses.DBUtil.getStringFromDB(dr["Bank_Name"]);
                    tmpobj.m_account_number = CommonClasses.DBUtil.getStringFromDB(dr["Bank_Account"]);
                    tmpobj.m_person_id = CommonClasses.DBUtil.getUintFromDB(dr["Person_ID"]);
                    outp.Add(tmpobj);
                }
            }
            return outp;
        }


        /// <summary>
        /// The income and transfer readers delegate to the nested classes and use the current
        /// Transaction.
        /// </summary>
        public List<CIncome> getIncomes()
        {
            return CIncome.getIncomes(m_odb, Transaction);
        }

        public List<CTransfer> getTransfers()
        {
            return CTransfer.getTransfers(m_odb, Transaction);
        }

        public CIncome findIncome(uint _id)
        {
            return CIncome.findIncome(m_odb, _id, Transaction);
        }


        public List<CPerson> getPersons()
        {
            var dataset = CommonClasses.DBUtil.executeQuery(m_odb, SQL_GET_PERSONS, Transaction, null);
            List<CPerson> outp = new List<CPerson>();
            if (dataset.Tables.Count > 0)
            {
                foreach (DataRow dr in dataset.Tables[0].Rows)
                {
                    var tmpobj = new CPerson();
                    tmpobj.m_person_id = (uint)(int)dr["person_id"];
                    tmpobj.m_display_name = CommonClasses.DBUtil.getStringFromDB(dr["display_name"]);
                    tmpobj.m_extra_data = CommonClasses.DBUtil.getStringFromDB(dr["extra_data"]);
                    outp.Add(tmpobj);
                }
            }
            return outp;
        }

        /// <summary>
        /// Loads every person and searches in memory. It returns null for an unknown id.
        /// </summary>
        public CPerson findPerson(uint _personid)
        {
            List<CPerson> pl = getPersons();
            return pl.Find(x => x.m_person_id == _personid);
        }


        /// <summary>
        /// Loads every account and searches in memory. It returns null for an unknown id.
        /// </summary>
        public CBankAccount findBankAccount(uint _accountid)
        {
            List<CBankAccount> pl = getBankAccounts();
            return pl.Find(x => x.m_account_id == _accountid);
        }

        public uint addImage(String _filename)
        {
            // Reads the whole file into memory and stores it as a new Pictures row. It returns the
            // new picture id and also caches the decoded image.
            FileStream fs = System.IO.File.Open(_filename, FileMode.Open);
            byte[] buf = new byte[fs.Length];
            fs.Read(buf, 0, (int)fs.Length);
            fs.Close();
            return _addImage(buf);
        }

        public System.Drawing.Image getImage(uint _image_id)
        {
            // Served from the cache only. An id that is not in m_images throws
            // KeyNotFoundException.
            return m_images[(int)_image_id];
        }

        // dodanie transakcji finansowej uporzadkowanej zakupem lub wyplaca
        public uint addTransaction(DateTime _dt, String _comment, uint _bankaccount_id, uint _person_id, bool _scheduled, bool _pending, bool _callevent)
        {
            // Inserts a Transactions header row. Purchases are added separately with addPurchase
            // using the returned id.
            AddTransactionParameter param = new AddTransactionParameter()
            {
                Dt = _dt,
                Transid = 0,
                Comment = _comment,
                BankaccountId = _bankaccount_id,
                PersonId = _person_id,
                Scheduled = _scheduled,
                Pending = _pending,
                Update = false,
                Callevent = _callevent
            };
            return _addTransaction(param);
        }

        public uint addPurchase(uint _transction_id, uint _product_id, float _price, float _amount, String _comment, bool _call_event)
        {
            // Amount and price are widened to double, and the ids are written as Int32.
            uint result_id = CommonClasses.DBUtil.addRowToTable(m_odb, Transaction, "Purchase",
                new object[] { new KeyValuePair<String, Int32>("group_id", (int)_product_id),
                               new KeyValuePair<String, Double>("amount", (double)_amount),
                               new KeyValuePair<String, Double>("price", (double)_price),
                               new KeyValuePair<String, String>("comment", _comment),
                               new KeyValuePair<String, Int32>("operation_id", (int)_transction_id)});
            if (_call_event) _callEventListTransactionsHasChanged();
            return result_id;
        }

        public void exportCategories(string _path, bool _include_images)
        {
            // Creates or overwrites the file and writes the category export into it.
            using (FileStream __fs = new FileStream(_path, FileMode.Create))
                exportCategories(__fs, _include_images);
        }

        public void exportCategories(System.IO.Stream _s, bool _include_images)
        {
            try
            {
                // Builds the export with or without picture bytes and serializes it to the stream.
                MobileExchangeSchemat.CExportCategories __ec = createExportCategoriesObject(_include_images);
                MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CExportCategories>.save(__ec, _s);
            }
            catch (InvalidOperationException)
            {
                throw;
            }

        }

        public void createExportCategoriesObject(MobileExchangeSchemat.CExportCategoriesInner _ec, bool _include_images)
        {
            MobileExchangeSchemat.CExportCategoriesInner value = _ec;
            // Fills a caller-provided object: any categories already in it are removed first.
            value.m_categories.Clear();
            // The product list is in pre-order, so a parent always comes before its children in
            // the export.
            LinkedList<CProductType> pl = getProductList();
            uint rootid = getRoot().m_id;
            foreach (CProductType i in pl)
            {
                // _getProductList already leaves the root out; this check also keeps the root out
                // of the export.
                if (i.m_id != rootid)
                {
                    MobileExchangeSchemat.CCategory ct = new MobileExchangeSchemat.CCategory();
                    ct.m_category_name = i.m_name;
                    ct.m_category_description = i.m_description;
                    // One query per category for its picture bytes, done only when pictures are
                    // requested.
                    ct.m_picture = (_include_images) ? this.getPicture(i.m_id) : null;
                    ct.m_id = i.m_id;
                    // The parent id is read from Relations, so top-level categories carry the
                    // root's id.
                    ct.m_parent = this.getProductParentId(i.m_id);
                    value.m_categories.Add(ct);
                }
            }
        }

        public MobileExchangeSchemat.CExportCategories createExportCategoriesObject(bool _include_images)
        {
            MobileExchangeSchemat.CExportCategories value = new MobileExchangeSchemat.CExportCategories();
            createExportCategoriesObject(value, _include_images);
            return value;
        }

        /// <summary>
        /// Deserializes a category file without touching the database.
        /// </summary>
        public static MobileExchangeSchemat.CExportCategoriesInner _importCategories(string _path)
        {
            return MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CExportCategoriesInner>.load(_path);
        }

        public void importCategories(string _path)
        {
            MobileExchangeSchemat.CExportCategoriesInner ec = _importCategories(_path);
            importCategories(ec);
        }

        // Importuje plik kategorii.
        public void importCategories(MobileExchangeSchemat.CExportCategoriesInner ec)
        {
            try
            {
                // A file that could not be read arrives as null and leaves the database unchanged.
                if (ec == null)
                    return;

                // Replaces everything: all categories, pictures and relations except the root are
                // deleted before the import.
                clearAllGroups();

                Dictionary<uint, uint> newId = new Dictionary<uint, uint>();
                uint root = getRoot().m_id;
                // The root maps to itself, so file categories whose parent is the root id land
                // under this database's root.
                newId.Add(root, root);

                // First pass: every category is created under the root, without events, and its
                // picture is stored. The id from the file is mapped to the new id.
                foreach (MobileExchangeSchemat.CCategory ct in ec.m_categories)
                {
                    uint imgid = 0;
                    if (ct.m_picture != null)
                    {
                        imgid = this._addImage(ct.m_picture);
                    }
                    uint id = _addGroup(ct.m_category_name, ct.m_category_description, root, imgid, false);
                    newId.Add(ct.m_id, id);
                }

                // Second pass, run only once every new id exists: each category is moved under its
                // mapped parent, in any file order.
                foreach (MobileExchangeSchemat.CCategory ct in ec.m_categories)
                {
                    // Throws KeyNotFoundException for a parent id that is not in the file. The
                    // catch below passes it on to the caller, leaving a partly imported tree.
                    _modifyTree(newId[ct.m_id], newId[ct.m_parent], false);
                }

                // One articles event after the whole import, which also clears the tree cache.
                _callEventListOfArticlesHasChanged();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        // zwraca wszystkie obrazki w postaci hasha
        public Dictionary<int, System.Drawing.Image> getAllImages()
        {
            // Returns the live cache dictionary itself, not a copy.
            return m_images;
        }

        public void fillImageListWithImages(ImageList _il, bool _clean)
        {
            // With _clean false the pictures are appended to whatever the list already holds.
            if (_clean)
                _il.Images.Clear();
            var tmp = this.getAllImages();
            if (tmp != null)
            {
                foreach (var KeyValue in tmp)
                {
                    // Each image is keyed by its picture id as a string, so callers can look
                    // images up by picture_id.
                    _il.Images.Add(KeyValue.Key.ToString(), KeyValue.Value);
                }
            }

        }

        // zwraca byte[] dla obrzka z ik referujacej grupe podana jako parametr.
        public byte[] getPicture(uint _group_id)
        {
            // Picture bytes of a group's picture, or null when the group has no linked picture.
            return CommonClasses.DBUtil.executeScalarDef<byte[]>(m_odb, SQL_GET_PICTURE, Transaction, null, new object[] { new KeyValuePair<String, Int32>("_group_id", (int)_group_id) });
        }


        // ILE SA PRODUKTOW
        public int getNumberProducts()
        {
            // The count includes the root group. A DBNull result gives 0.
            object _res = CommonClasses.DBUtil.executeScalarDef<Object>(m_odb, SQL_GET_NUMBER_PRODUCTS, Transaction, 0, null);
            if (_res != System.DBNull.Value)
                return (int)_res;
            return 0;
        }

        // ile jest cykli operacji.
        public int getNumberTransactions()
        {
            // Counts non-scheduled transactions only. The default is 0.
            return CommonClasses.DBUtil.executeScalarDef<Int32>(m_odb, SQL_NUMBER_TRANSACTIONS, Transaction, 0, null);
        }

        // suma kosztow w danym przedziale czasu.
        public double calculateCostTransactions(DateTime _start, DateTime _end)
        {
            // The end date is moved to 23:59:59 of its day so that the whole last day counts. 0.0
            // is the default when the sum is empty.
            return CommonClasses.DBUtil.executeScalarDef<Double>(m_odb, SQL_COST_TRANSACTIONS, Transaction, 0.0,
                new object[] { new KeyValuePair<String, DateTime>("_date_start", _start),
                               new KeyValuePair<String, DateTime>("_date_end", fixEndDatetime(_end))
                            });
        }

        // oblicza sume przychodow w danym przedziale czasu.
        public double calculateIncomeFromTimeRange(DateTime _start, DateTime _end)
        {
            return CommonClasses.DBUtil.executeScalarDef<Double>(m_odb, SQL_CALCULATE_INCOME_FROM_TIME_RANGE, Transaction, 0.0,
                new object[] { new KeyValuePair<String, DateTime>("from", _start), 
                               new KeyValuePair<String, DateTime>("to", fixEndDatetime(_end))});
        }

        // zwraca informacje, ile jest operacji przychodowych, gdy wlacznik ustawiony na false to nie zwraca tych operacji co sa oznaczone transparent.
        public int calculateNumerIncomes(bool _with_transparent)
        {
            // With true every income row is counted; with false incomes marked Transparent are
            // left out.
            return CommonClasses.DBUtil.executeScalarDef<Int32>(m_odb, _with_transparent ? SQL_CALCULATE_NUMBER_INCOMES_WITH_TRANSPARENT : SQL_CALCULATE_NUMBER_INCOMES_WITHOUT_TRANSPARENT, Transaction, 0, null);
        }

        // przenosi dziecko pomiedzy rodzicami.
        public void modifyTree(uint _parent, uint _child)
        {
            // The arguments are swapped on purpose, because _modifyTree takes the child first.
            _modifyTree(_child, _parent, true);
        }

        // zwraca outpu z tranzakcji.
        public List<CTransaction> getTransactionsFromTime(DateTime _start, DateTime _end)
        {
            // The end date is fixed here and again inside getTransactionsFromTimeDataset. This
            // does no harm, because a value already at 23:59:59 stays the same.
            DataSet ds = getTransactionsFromTimeDataset(_start, fixEndDatetime(_end));
            DataTable dt = ds.Tables[0];
            List<CTransaction> outp = new List<CTransaction>();

            foreach (DataRow dr in dt.Rows)
            {
                CTransaction c = new CTransaction();
                Object k = dr["comment"];
                // A null comment becomes an empty string.
                c.m_comment = (k == System.DBNull.Value) ? "" : (String)k;
                c.m_id = CommonClasses.DBUtil.getUintFromDB(dr["operation_id"]);
                // Cena is the price*amount sum from SQL_CENY_ZAKUPOW.
                c.m_sum = CommonClasses.DBUtil.getFloatFromDB(dr["Cena"]);
                c.m_time = (DateTime)dr["date"];
                c.m_bank_account_id = CommonClasses.DBUtil.getUintFromDB(dr["BankAccount_ID"]);
                c.m_person_id = CommonClasses.DBUtil.getUintFromDB(dr["person_id"]);
                outp.Add(c);
            }
            return outp;
        }

        // zwaraca id_tranzakcji dla danego produktu.
        public List<CTransaction> getTransactionsFromTimeForProduct(DateTime _start, DateTime _end, uint _product, bool _recursive)
        {

            // Runs outside the Transaction property, unlike the other readers.
            DataSet query = CommonClasses.DBUtil.executeQuery(m_odb, SQL_TRANS_FROM_TIME_FOR_PRODUCT, null,
               new object[] { new KeyValuePair<String, DateTime>("start_time", _start),
                              new KeyValuePair<String, DateTime>("end_time", fixEndDatetime(_end))});

            // Transactions in the range keyed by id. Only these can be returned, so transactions
            // without purchases or that are scheduled are excluded.
            Dictionary<uint, CTransaction> trid = getTransactionsFromTime(_start, _end).Select(s => new KeyValuePair<uint, CTransaction>(s.m_id, s)).ToDictionary(k => k.Key, v => v.Value);

            DataTable dt = query.Tables[0];

            List<CTransaction> outp = new List<CTransaction>();

            // An unknown product id leaves m_current null, and the method returns an empty list.
            CProductTreeNode _f = new CProductTreeNode(getProductTypeById(_product), null);
            if (_f.m_current != null)
            {
                // With _recursive the whole subtree is loaded from the database; otherwise only
                // the product itself is matched.
                if (_recursive)
                    _reqGetChildren(_f);
                var prlist = _f.makeFlat();
                // Only the keys are used, as a set of accepted category ids.
                var prlistMap = prlist.ToDictionary(pt=>pt.m_id, pt=>pt.m_id);
                foreach (DataRow dr in dt.Rows)
                {
                    uint k = DBUtil.getUintFromDB(dr["operation_id"]);
                    // A transaction with several matching purchases is added once: it is removed
                    // from trid after its first hit, so the result follows the order of the
                    // purchase rows.
                    if (trid.ContainsKey(k))
                    {
                        var d2 = DBUtil.getUintFromDB(dr["group_id"]);
                        if (prlistMap.ContainsKey(d2))
                        {
                            outp.Add(trid[k]);
                            trid.Remove(k);
                        }
                    }
                }
            }
            return outp;
        }


        public CProductType findTypeByLink(CSplitLink _sl)
        {
            // Walks the link one name per level from the root. A link with no items returns the
            // root itself.
            CProductType current = getRoot();
            for (int i = 0; i < _sl.count; i++)
            {
                String __nm = _sl.getItem(i);
                List<CProductType> ch = this.getChildren(current.m_id);
                bool was = false;
                foreach (CProductType _t in ch)
                {
                    // The name is compared with localized names, and the first child with that
                    // name wins.
                    if (_t.m_name == __nm)
                    {
                        current = _t;
                        was = true;
                        break;
                    }
                }
                // Any segment with no matching child makes the whole lookup return null.
                if (was == false)
                {
                    current = null;
                    break;
                }
            }
            return current;
        }

        public String getLinkFromProductID(uint _product_id)
        {
            // Builds a backslash path upward from the product. For root→Food→Fruit, Fruit's id
            // gives "Food\Fruit\", with a trailing backslash, and the root's id gives "".
            String link_to_produce = "";
            uint __next = _product_id;
            CProductType root_element = getRoot();
            // The walk also stops at 0, which getProductParentId returns for a category with no
            // Relations row.
            while (__next != root_element.m_id && __next != 0)
            {
                CProductType __tmp_product = this.getProductTypeById(__next);
                link_to_produce = __tmp_product.m_name + @"\" + link_to_produce;
                __next = this.getProductParentId(__next);
            }
            return link_to_produce;
        }

        // zwraca root element.
        public CProductType getRoot()
        {
            // Returns null when not connected. Otherwise the root is read once from group 1 and
            // cached until close.
            if (!this.isConnected())
                return null;
            if (m_root_object != null)
            {
                return m_root_object;
            }
            // Expects a group with id 1 to exist; an empty result fails on Rows[0].
            var outp = CommonClasses.DBUtil.executeQuery(m_odb, SQL_GET_ROOT, Transaction, null);
            m_root_object = getProductTypeDataRow(outp.Tables[0].Rows[0]);

            return m_root_object;
        }

        public void modifyTransactionInfo(uint _trid, String _comment, DateTime _time, uint _bankaccount, uint _personid, bool _scheduled, bool _callevent)
        {
            // Rewrites the header of an existing transaction. Pending is always written as false
            // here.
            AddTransactionParameter param = new AddTransactionParameter()
            {
                Dt = _time,
                Transid = _trid,
                Comment = _comment,
                BankaccountId = _bankaccount,
                PersonId = _personid,
                Scheduled = _scheduled,
                Pending = false,
                Update = true,
                Callevent = _callevent
            };
            _addTransaction(param);
        }



        public void removePurchasesFromTransaction(uint _trid, bool _callevent)
        {
            // Deletes every purchase line of the transaction. The transaction row itself stays.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_REMOVE_PURCHASE_FROM_TRANSACTION, Transaction, new object[] { new KeyValuePair<String, Int32>("_operation_id", (int)_trid) });
            if (_callevent) _callEventListTransactionsHasChanged();
        }

        public void removeTransaction(uint _trid, bool _callevent)
        {
            // Deletes only the Transactions row. removePurchasesFromTransaction deletes its
            // purchase lines separately.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_REMOVE_TRANSACTION, Transaction, new object[] { new KeyValuePair<String, Int32>("_operation_id", (int)_trid) });
            if (_callevent) _callEventListTransactionsHasChanged();
        }

        public DataSet getTransactionsFromTimeDataset(DateTime _start, DateTime _end)
        {
            // Raw DataSet of non-scheduled transactions that have purchases, with their Cena
            // total, for the inclusive day range.
            return CommonClasses.DBUtil.executeQuery(
                m_odb,
                SQL_FIND_TRANSACTIONS,
                Transaction,
                new object[]{new KeyValuePair<String, DateTime>("_date_start", _start),
                                    new KeyValuePair<String, DateTime>("_date_end", fixEndDatetime(_end))}
                );
        }

        public CDict hashReportArticles(DateTime _start, DateTime _end, uint _id)
        {
            // Uses the cached tree. When _id is not in it, cmp is null and no category filter is
            // applied.
            CProductTreeNode root = this.getProductsTree();
            CProductTreeNode cmp = root.findNode(_id);
            LinkedList<CArticlesReport> lra = this.reportArticles(_start, fixEndDatetime(_end));
            CDict output = new CDict();
            foreach (CArticlesReport la in lra)
            {
                bool ok = true;
                // A row is kept when its product lies in the subtree of _id, including _id itself.
                if (cmp != null)
                    ok = cmp.findNode(la.m_product_id) != null;
                if (cmp == null || ok)
                {
                    LinkedList<CArticlesReport> lar;
                    // Rows are grouped by their midnight-clipped day. A new list is created and
                    // stored only on a day's first row.
                    bool _exist = output.TryGetValue(la.m_time, out lar);
                    if(!_exist)
                        lar = new LinkedList<CArticlesReport>();
                    lar.AddLast(la);
                    if(!_exist)
                        output[la.m_time] = lar;
                }
            }
            return output;
        }

        /// <summary>
        /// Returns null when no row matches. An empty comment column leaves m_comment null.
        /// </summary>
        public CTransactionInfo getTransactionInfoByID(uint _trid)
        {
            // The id goes in as cmp_operation_id, which the query compares with each row's
            // operation_id.
            DataSet _ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_FIND_TRANSACTION, Transaction, new object[] { new KeyValuePair<String, Int32>("cmp_operation_id", (int)_trid) });
            CTransactionInfo c = new CTransactionInfo();
            if (_ds.Tables.Count == 0)
                return null;
            DataTable dt = _ds.Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            c.m_time = (DateTime)dt.Rows[0]["date"];
            Object k = dt.Rows[0]["comment"];
            if (k != null && k != System.DBNull.Value)
                c.m_comment = (string)k;
            c.m_bank_account_id = CommonClasses.DBUtil.getUintFromDB(dt.Rows[0]["BankAccount_ID"]);
            c.m_person_id = CommonClasses.DBUtil.getUintFromDB(dt.Rows[0]["person_id"]);

            // The id is taken from the argument, not read from the row.
            c.m_id = _trid;
            return c;
        }

        public virtual void setConnectionSource(String _name)
        {

            // The picture and tree caches are dropped, because they belong to the previous file.
            m_images.Clear();
            m_cached_products_tree = null;
            // The old connection is closed and released, and the collector runs and waits for
            // finalizers before any new connection object is made.
            if (m_odb != null)
            {
                m_odb.Close();
                m_odb.ConnectionString = "";
                m_odb = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            // An empty name leaves m_odb null, which isConnected reports as not connected.
            if (_name.Length != 0)
            {
                // Jet OLE DB 4.0 connection to the given file path, with fixed share and locking
                // options appended.
                String _connection_string = "Provider=Microsoft.JET.OLEDB.4.0;Data Source=";
                _connection_string += _name;
                _connection_string += ";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1";
                m_odb = new OleDbConnection(_connection_string);
            }
        }

        // zwraca drzewo obiektow produktow.
        public CProductTreeNode getProductsTree()
        {
            // zwraca drzewo obiektow produktow.
            if (!this.isConnected())
                return null;
            // The tree is built once and reused until an articles event or a new connection clears
            // it.
            if (m_cached_products_tree != null)
                return m_cached_products_tree;

            // Builds the whole tree from the root with one query per category.
            m_cached_products_tree = getProductsSubTree(getRoot().m_id);
            return m_cached_products_tree;
        }

        public CProductTreeNode getProductsSubTree(uint productid)
        {
            // zwraca drzewo obiektow produktow.
            if (!this.isConnected())
                return null;
            // Loads the start category and then every descendant below it. The start node's parent
            // is null.
            CProductType pr = getProductTypeById(productid);
            CProductTreeNode crt = new CProductTreeNode(pr, null);
            // Relations must not contain cycles, since the recursion follows every child link.
            _reqGetChildren(crt);
            return crt;
        }

        // zwraca liste obiektow produktow.
        public LinkedList<CProductType> getProductList()
        {
            if (!this.isConnected())
                return null;
            // The list starts below the root: the root itself is not added.
            CProductTreeNode crt = getProductsTree();
            LinkedList<CProductType> ll = new LinkedList<CProductType>();
            // Pre-order, so each parent comes before its children.
            _getProductList(ll, crt);
            return ll;
        }

        // zwraca wartosci zakupow w jednej tranzakcji. moze sie tez przydac do podgladania.
        public List<CArticlesForTransaction> getArticlesFromTransaction(uint _trid)
        {
            // One row per purchase line in the transaction, with the category data of each line.
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_GET_PURCHASE, Transaction, new object[] { new KeyValuePair<String, Int32>("_operation_id", (int)_trid) });
            DataTable dt = ds.Tables[0];
            List<CArticlesForTransaction> outp = new List<CArticlesForTransaction>();
            foreach (DataRow dr in dt.Rows)
            {
                CArticlesForTransaction _obj = _makeArticleForTransactionFromRow(dr);
                // Only the id of the owning transaction is set; its other fields keep their
                // defaults.
                _obj.m_tr.m_id = _trid;
                // The category name is replaced by its translation for the current culture, when
                // one exists.
                _localizeProductType(_obj.m_pt);
                outp.Add(_obj);
            }
            return outp;
        }

        public void notifyTransactionsChanged()
        {
            _callEventListTransactionsHasChanged();
        }

        /// <summary>
        /// An id of 0 passes an empty set, which means all accounts.
        /// </summary>
        public SortedDictionary<DateTime, double> calcAccountMoney(uint _accountid)
        {
            var list = new Dictionary<uint, CDatabaseManipulator.CBankAccount>();
            if (_accountid != 0)
                list.Add(_accountid, null);
            return calcAccountMoney(list);
        }

        public SortedDictionary<DateTime, double> calcAccountMoney(Dictionary<uint, CDatabaseManipulator.CBankAccount> _accounts)
        {
            // Yby wyliczy bilans z wszystkiego.
            var ct = this.getTransactionsFromTime(DateTime.MinValue, DateTime.MaxValue);
            // Akceptuj tylko te, ktre istniej w tych kontach.

            LinkedList<KeyValuePair<DateTime, double>> output = new LinkedList<KeyValuePair<DateTime,double>>();

            // An empty set accepts every transaction and income and leaves transfers out entirely.
            bool acceptall = _accounts.Count == 0;

            // separacja..
            if(!acceptall)
                ct.RemoveAll(v => !_accounts.ContainsKey(v.m_bank_account_id));

            // transakcje sumy.
            foreach (var tr in ct)
            {
                // Purchases lower the balance on their day.
                output.AddLast(new KeyValuePair<DateTime, double>(tr.m_time.Date, (-tr.m_sum)));
            }
            // przychody
            {
                // Incomes raise the balance on their day, unless their account is filtered out.
                var incomes = this.getIncomes();
                foreach (CIncome p in incomes)
                {
                    if (acceptall || _accounts.ContainsKey(p.m_account_id))
                        output.AddLast(new KeyValuePair<DateTime, double>(p.m_date.Date, p.m_value));                    
                }
                
            }
            // przelewy.
            if(!acceptall)
            {
                // A transfer changes the balance only by its effect on the selected accounts. One
                // between two selected accounts nets to 0 and is skipped.
                var transfers = getTransfers();
                foreach (var transfer in transfers)
                {
                    // Transfer dates are stored day-only by CTransfer._manage, so they line up
                    // with the .Date keys used above.
                    double transferSum = 0.0;
                    if (_accounts.ContainsKey(transfer.AccountFrom))
                        transferSum = -transfer.Money;
                    if (_accounts.ContainsKey(transfer.AccountTo))
                        transferSum += transfer.Money;
                    if(transferSum != 0.0)
                        output.AddLast(new KeyValuePair<DateTime, double>(transfer.Date, transferSum));
                }
            }
            // polacz aby wartsoci nie byly rozdzielone kiedy duzo wartosci jest odnotowanych na jeden dzian.
            var connect_results = new SortedDictionary<DateTime, double>();
            // Sums all movements per day in date order.
            foreach (var i in output)
            {
                if (!connect_results.ContainsKey(i.Key))
                    connect_results.Add(i.Key, 0);
                connect_results[i.Key] += i.Value;
            }
            // oblicz sume w dniu.
            double current = 0;
            DateTime _lday = DateTime.MinValue;
            // i powroc z nia
            var _smch = new SortedDictionary<DateTime, double>();
            // Each day maps to the balance before that day's movements. For -10 on day A and +50
            // on day B the result is A:0, B:-10 and the day after B:40.
            foreach (var i in connect_results)
            {
                double _val = i.Value;
                _smch.Add(i.Key, current);
                _lday = i.Key;
                current += _val;
            }
            // The extra entry after the last day carries the final balance. With no movements at
            // all the result is empty.
            if (_lday > DateTime.MinValue)
                _smch.Add(_lday.AddDays(1), current);
            return _smch;
        }

        public void removeArticlesTree(uint _artid)
        {
            // The node is found in the cached tree, and its subtree is deleted children first.
            CProductTreeNode ctn = getProductsTree();
            CProductTreeNode cpt = ctn.findNode(_artid);
            _removeArticlesTree(cpt);
            _callEventListOfArticlesHasChanged();
        }

        public LinkedList<CArticlesReport> reportArticles(DateTime _start, DateTime _end)
        {
            // Every non-scheduled purchase line in the range, with its transaction's date, account
            // and person.
            DataSet _ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_REPORT_ARTICLES, Transaction,
                                               new object[]{
                                                  new KeyValuePair<String, DateTime>("_time_start", _start),
                                                  new KeyValuePair<String, DateTime>("_time_end", fixEndDatetime(_end)) });
            DataTable dt = _ds.Tables[0];
            LinkedList<CArticlesReport> _ln = new LinkedList<CArticlesReport>();
            foreach (DataRow dr in dt.Rows)
            {
                CArticlesReport _ar = new CArticlesReport();
                // The time of day is dropped, so rows from one day share the same key in
                // hashReportArticles.
                _ar.m_time = clipDateTime((DateTime)dr["date"]);
                _ar.m_bank_account_id = CommonClasses.DBUtil.getUintFromDB(dr["BankAccount_ID"]);
                _ar.m_person_id = CommonClasses.DBUtil.getUintFromDB(dr["person_id"]);
                _ar.m_product_id = (uint)(Int32)dr["group_id"];
                _ar.m_transaction_id = (uint)(Int32)dr["operation_id"];
                // price is unboxed as decimal and amount as float before both are stored as float.
                _ar.m_price = (float)(decimal)dr["price"];
                _ar.m_amount = (float)dr["amount"];
                _ln.AddLast(_ar);
            }
            return _ln;
        }

        public Dictionary<uint, CSumProductInfo> subtypeReportArticles(DateTime _start, DateTime _end, uint _parent, out double _sumall, uint _bank_account, uint _person_id)
        {
            // Sums purchases per direct child of _parent. _parent must be in the cached tree.
            CProductTreeNode root = this.getProductsTree();
            CProductTreeNode par = root.findNode(_parent);
            LinkedList<CArticlesReport> lra = this.reportArticles(_start, fixEndDatetime(_end));
            Dictionary<uint, CSumProductInfo> tree = new Dictionary<uint, CSumProductInfo>();
            // Each direct child starts with a zero sum, so children without purchases still appear
            // in the result.
            foreach (CProductTreeNode d in par.m_child)
            {
                CSumProductInfo si = new CSumProductInfo();
                si.m_product = d.m_current;
                tree[d.m_current.m_id] = si;
            }
            double sum_all = 0;
            foreach (CArticlesReport lar in lra)
            {
                // An account or person filter of 0 matches everything.
                if ((lar.m_bank_account_id == _bank_account || _bank_account == 0)
                    &&
                  ((lar.m_person_id == _person_id || _person_id == 0)))
                {
                    // Rows outside the subtree of _parent are skipped entirely.
                    CProductTreeNode cmp = par.findNode(lar.m_product_id);
                    if (cmp != null)
                    {
                        double v = lar.m_price * lar.m_amount;
                        sum_all += v;
                        // A purchase booked on _parent itself counts toward _sumall but toward no
                        // child.
                        if (cmp.m_current.m_id != par.m_current.m_id)
                        {
                            // Climbs to the ancestor that is a direct child of _parent. For
                            // _parent→A→A1, a purchase of A1 at price 2, amount 3 adds 6 to A.
                            while (cmp.m_parent.m_current.m_id != par.m_current.m_id)
                                cmp = cmp.m_parent;
                            tree[cmp.m_current.m_id].m_sum += v;
                        }
                    }
                }
            }
            _sumall = sum_all;
            return tree;
        }

        // raport ze sumy kosztow artyku財 w przeci庵u czasu.
        public double calcArticleCostFromTime(DateTime _start, DateTime _end, uint _articleid, bool _subitems)
        {
            double sum = 0;
            // Returns 0 when the article is not in the cached tree.
            CProductTreeNode root = this.getProductsTree();
            CProductTreeNode cmp = root.findNode(_articleid);
            if (cmp != null)
            {
                // The subtree list includes the article itself.
                List<CProductType> flist = cmp.makeFlat();
                Dictionary<uint, bool> iflist = flist.ToDictionary(pt => pt.m_id, pt => true);
                LinkedList<CArticlesReport> lilst = this.reportArticles(_start, fixEndDatetime(_end));
                foreach (CArticlesReport l in lilst)
                {
                    bool ok;
                    // Without _subitems only the exact article counts; with it any category in its
                    // subtree counts.
                    bool isincl = _articleid == l.m_product_id || (_subitems && iflist.TryGetValue(l.m_product_id, out ok));
                    if (isincl)
                    {
                        sum += l.m_amount * l.m_price;
                    }
                }
            }
            return sum;
        }

        public Dictionary<DateTime, double> hashReportSumArticles(DateTime _start, DateTime _end, uint _id, uint _bank_id, uint _person_id)
        {
            // Daily spending totals for the category subtree, with account and person filters of
            // which 0 means any.
            var all = this.hashReportArticles(_start, fixEndDatetime(_end), _id);
            Dictionary<DateTime, double> outp = new Dictionary<DateTime, double>();
            // Every row in one day's list has the same clipped time, so the time of the first
            // matching row is the day key.
            DateTime performed = default(DateTime);
            foreach (KeyValuePair<DateTime, LinkedList<CArticlesReport>> artlist in all)
            {
                double sum = 0.0;
                bool first = true;
                foreach (CArticlesReport ar in artlist.Value)
                {
                    if (
                        (_person_id == 0 || _person_id == ar.m_person_id) &&
                        (_bank_id == 0 || _bank_id == ar.m_bank_account_id)
                        )
                    {
                        sum += ar.m_price * ar.m_amount;
                        if (first)
                        {
                            performed = ar.m_time;
                            first = false;
                        }
                    }
                }
                // Days where no row passed the filters, or where the sum is not positive, are left
                // out.
                if(sum>0)
                    outp[performed] = sum;
            }
            return outp;
        }

        public CProductType getProductTypeDataRow(DataRow dr)
        {
            // A DBNull picture_id becomes 0.
            Object _pictureid = dr["picture_id"];
            CProductType pt = new CProductType((String)dr["group_name"], (uint)(int)dr["group_id"], (_pictureid == System.DBNull.Value ? 0 : (int)_pictureid));
            Object _comment = dr["comment"];
            // The name is localized here, so every category loaded through this method carries the
            // translated name.
            _localizeProductType(pt);
            if (_comment != System.DBNull.Value)
                pt.m_description = (string)_comment;
            return pt;
        }

        public CProductType getProductTypeById(uint _id)
        {
            // Returns null when the id has no Groups row.
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_FIND_GROUP, Transaction,
                new Object[] { new KeyValuePair<String, Int32>("_group_id", (int)_id) }
                );
        
            if (!CommonClasses.DBUtil.isDataInDataset(ds))
                return null;

            DataTable dt = ds.Tables[0];

            return getProductTypeDataRow(dt.Rows[0]);
        }

        public Dictionary<int, int> getProductOrder()
        {
            //srprawdzenie czy produkt jest w posortowanej tablicy, jesli nie to wstawienie go na koniec
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_GET_PRODUCT_ORDER, null, null);
            // Maps each group_id to its order value from the first two columns.
            Dictionary<int, int> dict = ds.Tables[0].Rows.Cast<DataRow>().ToDictionary(row => (int)row[0], row => (int)row[1]);
            // Categories missing from ProductOrder are filled in only when the table has fewer
            // entries than the Groups count minus one.
            int productCount = getNumberProducts();
            if (dict.Count < productCount - 1)
            {
                LinkedList<CProductType> products = getProductList();
                foreach (CProductType product in products)
                {
                    if (dict.ContainsKey((int)product.m_id) == false)
                    {
                        // A missing category gets its own id as its order value. This is held only
                        // in the returned dictionary and not written back.
                        dict.Add((int)product.m_id, (int)product.m_id);
                    }
                }
            }
            return dict;
        }

        public void setProductOrder(Dictionary<int, int> productOrder)
        {
            //wyczyszczenie tablicy
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_SET_PRODUCT_ORDER_DELETE, null, null);
            // The table is emptied first and then one row is written per entry, outside the
            // Transaction property.
            foreach (var pair in productOrder)
            {
                CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_SET_PRODUCT_ORDER_INSERT, null, new Object[] { new KeyValuePair<String, int>("prodid", pair.Key),
                                                                                       new KeyValuePair<String, int>("prodorder", pair.Value)});
            }
         }

        public uint getProductParentId(uint _id)
        {
            // Returns 0 when the category has no Relations row, as the root does.
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_K_GET_PARENT, Transaction,
                new Object[] { new KeyValuePair<String, Int32>("_child", (int)_id) }
                );
            if (!CommonClasses.DBUtil.isDataInDataset(ds))
                return 0;
            DataTable dt = ds.Tables[0];
            DataRow dr = dt.Rows[0];
            return (uint)(Int32)dr["Parent"];
        }

        // tlumaczy na wybrany jezyk. _language powinno zawierac albo 2 literowe albo obszerne.
        public String getLocalizedCategoryName(uint _id, string _language)
        {

            // Returns "" when there is no translation row or its name is null.
            String _name = "";
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_LOCALIZE_GROUP_NAME, Transaction,
                new Object[] { new KeyValuePair<String, Int32>("_group_id", (int)_id),
                               new KeyValuePair<String, String>("_language", _language)}
                );
            // The language key must match exactly: a full culture name such as "en-US" and the
            // two-letter "en" are separate rows.
            if (CommonClasses.DBUtil.isDataInDataset(ds))
            {
                Object _pre = ds.Tables[0].Rows[0]["group_name"];
                if (_pre != System.DBNull.Value)
                    _name = (String)_pre;
            }
            return _name;
        }

        // zwraca listy dzieci ich parentow.
        public List<CProductType> getChildren(uint _child)
        {
            // The argument is matched against Relations.Parent, so this returns the children of
            // that id, each localized.
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_GET_CHILDREN, Transaction,
                new Object[] { new KeyValuePair<String, Int32>("value", (int)_child) }
                );
            DataTable dt = ds.Tables[0];
            // The child order here is whatever the query returns. ProductOrder is not applied.
            return dt.Rows.Cast<DataRow>().Select(row => getProductTypeDataRow(row)).ToList();
        }

        protected uint _addImage(byte[] _im)
        {
            // Stores the bytes as a long binary parameter of the full array length, then caches
            // the decoded image under the new id.
            uint outp = CommonClasses.DBUtil.addRowToTable(m_odb, Transaction, "Pictures", new object[] { new KeyValuePair<String, CommonClasses.DBUtil.DBCustomValue>("picture", new CommonClasses.DBUtil.DBCustomValue { Type = OleDbType.LongVarBinary, Value = _im, Length = _im.Length }) });
            m_images[(int)outp] = getImageFromMem(_im);
            return outp;
        }

        // obsluga tlumaczenia opisu kategorii produktow.
        private String _localizeCategoryName(uint _id, String _oryginal_name)
        {
            // The full culture name is tried first and the two-letter language next. The
            // two-letter translation wins when both exist, and the original name stays when
            // neither does.
            String locname = getLocalizedCategoryName(_id, m_language_info.Name);
            String outp = _oryginal_name;
            if (locname.Length != 0)
                outp = locname;
            locname = getLocalizedCategoryName(_id, m_language_info.TwoLetterISOLanguageName);
            if (locname.Length != 0)
                outp = locname;
            return outp;
        }

        private void _localizeProductType(CProductType _pt)
        {
            // One localization lookup costs two queries per category.
            _pt.m_name = _localizeCategoryName(_pt.m_id, _pt.m_name);
        }

        static private DateTime clipDateTime(DateTime _dt)
        {
            // Midnight of the same day.
            return new DateTime(_dt.Year, _dt.Month, _dt.Day);
        }

        private void _getProductList(LinkedList<CProductType> _lst, CProductTreeNode _tn)
        {
            // Adds the children of _tn in pre-order, without _tn itself. Returns at once when not
            // connected.
            if (!this.isConnected())
                return;
            foreach (CProductTreeNode ctn in _tn.m_child)
            {
                _lst.AddLast(ctn.m_current);
                _getProductList(_lst, ctn);
            }
        }

        static private String convertDbObjectToString(Object _ob)
        {
            if (_ob != System.DBNull.Value)
                return (String)_ob;
            return "";
        }

        static private int convertDbObjectToInt(Object _ob)
        {
            if (_ob != System.DBNull.Value)
                return (int)_ob;
            return 0;
        }

        /// <summary>
        /// Converts one SQL_GET_PURCHASE row. The nested initializer writes into the CProductType
        /// already created by the field initializer.
        /// </summary>
        static private CArticlesForTransaction _makeArticleForTransactionFromRow(DataRow _dr)
        {
            return new CArticlesForTransaction
            {
                m_amount = (float)_dr["amount"],
                m_price = (float)(decimal)_dr["price"],
                m_pt = { m_id = (uint)(Int32)_dr["group_id"], 
                        m_description = convertDbObjectToString(_dr["Groups.comment"]),
                        m_name = convertDbObjectToString(_dr["group_name"]), 
                        m_picture_id = convertDbObjectToInt(_dr["picture_id"]) },
                m_comment = convertDbObjectToString(_dr["Purchase.comment"])
            };
        }

        private void _callEventListOfArticlesHasChanged()
        {
            // The tree cache is cleared before listeners run, so a handler that reads the tree
            // gets a fresh one.
            m_cached_products_tree = null;
            if (EventListOfArticlesHasChanged != null)
                EventListOfArticlesHasChanged();
            // Category changes also announce a transactions change, since transaction views show
            // category names.
            _callEventListTransactionsHasChanged();
        }

        private void _callEventListBankAccountsChanged()
        {
            if (EventListBankAccountsChanged != null)
                EventListBankAccountsChanged();
        }

        private void _callEventListPersonsChanged()
        {
            if (EventListPersonsChanged != null)
                EventListPersonsChanged();
        }

        private void _callEventListTransactionsHasChanged()
        {
            if (EventListTransactionsChanged != null)
                EventListTransactionsChanged();
        }



        // usuwanie drzewa.
        private void _removeArticlesTree(CProductTreeNode _curnode)
        {
            // Children are deleted before their parent: post-order.
            foreach (CProductTreeNode _child in _curnode.m_child)
            {
                _removeArticlesTree(_child);
            }
            _removeArticle(_curnode);
        }

        private void _removeArticle(CProductTreeNode _node)
        {
            // Deletes only the Groups row. Relations rows of the node are not touched here.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_REMOVE_GROUP, Transaction, new object[] { new KeyValuePair<String, uint>("_group_id", _node.m_current.m_id) });
        }

        protected static DateTime fixEndDatetime(DateTime _src)
        {
            // Moves a date to 23:59:59 of the same day: 86399 seconds is one second less than a
            // full day. It also stays in range for DateTime.MaxValue.
            DateTime ret = _src.Date;
            ret = ret.AddSeconds(86399);
            return ret;
        }



        protected void _reqGetChildren(CProductTreeNode _parent)
        {
            // Children are attached first and then recursed into, so the tree is built
            // depth-first.
            List<CProductType> pt = getChildren(_parent.m_current.m_id);
            foreach (CProductType _pt in pt)
            _parent.addChild(_pt);
            foreach (CProductTreeNode _chp in _parent.m_child)
                _reqGetChildren(_chp);
        }

        private uint _addTransaction(AddTransactionParameter _addTransactionParameter)
        {
            List<KeyValuePair<String, Object>> _list = new List<KeyValuePair<String, Object>>();
            // The date is stored with its time of day, unlike incomes and transfers.
            _list.Add(new KeyValuePair<String, Object>("date", _addTransactionParameter.Dt));
            _list.Add(new KeyValuePair<String, Object>("comment", _addTransactionParameter.Comment));
            // Ids of 0 become DBNull, so an empty account or person is stored as NULL.
            _list.Add(new KeyValuePair<String, Object>("BankAccount_ID", _addTransactionParameter.BankaccountId > 0 ? (Object)_addTransactionParameter.BankaccountId : System.DBNull.Value));
            _list.Add(new KeyValuePair<String, Object>("person_id", _addTransactionParameter.PersonId > 0 ? (Object)_addTransactionParameter.PersonId : System.DBNull.Value));
            _list.Add(new KeyValuePair<String, Object>("scheduled", _addTransactionParameter.Scheduled));
            _list.Add(new KeyValuePair<String, Object>("Pending", _addTransactionParameter.Pending));
            uint retValue = 0;
            // An update returns 0; only an insert returns the new id.
            if (_addTransactionParameter.Update)
            {
                CommonClasses.DBUtil.updateRowInTable(m_odb, "Transactions", _list, _addTransactionParameter.Transid, "operation_id");
            }
            else
            {
                retValue = CommonClasses.DBUtil.addRowToTable(m_odb, "Transactions", _list);
            }
            if (_addTransactionParameter.Callevent)
                _callEventListTransactionsHasChanged();
            return retValue;
        }

        static private System.Drawing.Image getImageFromMem(byte[] buf)
        {
            // The stream is not disposed, since the image decoded from it keeps it in use.
            MemoryStream ms = new MemoryStream(buf);
            Image img = System.Drawing.Image.FromStream(ms);
            return img;
        }

        protected Dictionary<int, System.Drawing.Image> readAllImages()
        {
            Dictionary<int, System.Drawing.Image> outp = new Dictionary<int, Image>();
            // Decodes every picture row at connect time. The column bytes must be a valid image
            // format.
            DataSet ds = CommonClasses.DBUtil.executeQuery(m_odb, SQL_READ_ALL_IMAGES, Transaction, null);
            if (CommonClasses.DBUtil.isDataInDataset(ds))
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    byte[] buf = (byte[])dr["picture"];
                    int key = (int)dr["picture_id"];
                    System.Drawing.Image im = getImageFromMem(buf);
                    if (im != null)
                    {
                        outp[key] = im;
                    }
                }
            }
            return outp;
        }

        private void _modifyTree(uint _child, uint _parent, bool _notify)
        {
            // Re-parents the child in Relations and then puts it after the parent's other children
            // in ProductOrder.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_CHANGE_TREE, Transaction,
                new Object[] { new KeyValuePair<String, Int32>("_parent", (int)_parent),
                                new KeyValuePair<String, Int32>("_child", (int)_child) }
                                );
            // The child itself is excluded, so moving a node within the same parent still places
            // it last.
            int max_order = calculateMaxOrderForChildren(_parent, _child);
            setOrderForProduct((int)_child, max_order + 1);
            if (_notify)
                _callEventListOfArticlesHasChanged();
        }

        private uint _addGroup(String _name, String _desc, uint _parent, uint _picture_id, bool _notify)
        {
            // Computed before the insert, so the new group gets the current maximum plus one. With
            // no children yet the order is 1.
            int order = calculateMaxOrderForChildren(_parent, 0) + 1;
            // The name is stored in Groups and also in Localization for the current culture below.
            // A picture id of 0 becomes DBNull and a null description becomes "".
            uint nw = CommonClasses.DBUtil.addRowToTable(m_odb, Transaction, "Groups", new object[] { 
                new KeyValuePair<String, String>("group_name", _name),
                new KeyValuePair<String, Object>("picture_id", _picture_id > 0 ? (Object)(Int32)_picture_id : System.DBNull.Value),
                new KeyValuePair<String, String>("comment", _desc == null ? "" : _desc)});
            // Links the new group under _parent.
            CommonClasses.DBUtil.addRowToTable(m_odb, Transaction, "Relations", new object[] { new KeyValuePair<String, Int32>("Parent", (int)_parent), new KeyValuePair<String, Int32>("Child", (int)nw) });
            updateLocalizedText(_name, nw, m_language_info.Name);
            // Writes the order row last, keyed on the new group id.
            setOrderForProduct((int)nw, order);
            if (_notify)
                _callEventListOfArticlesHasChanged();
            return nw;
        }

        private void setOrderForProduct(int product, int order)
        {
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_REMOVE_FROM_PRODUCT_ORDER, null, new object[] { new KeyValuePair<String, int>("productid", product)});
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_INSERT_TO_PRODUCT_ORDER, null, new Object[] { new KeyValuePair<String, int>("productid", product),
                                                                                           new KeyValuePair<String, int>("productorder", order)} );
        }

        private int calculateMaxOrderForChildren(uint parentid, uint exclude)
        {
            // The highest order among the children of parentid, leaving out exclude. It returns 0
            // when there are none.
            List<CProductType> list = getChildren(parentid);
            //usun exclude z tablicy
            list.RemoveAll(x => x.m_id == exclude);
            // Every remaining child id must be a key in the order dictionary, or the lookup below
            // throws KeyNotFoundException.
            Dictionary<int, int> productOrder = getProductOrder();
            return list.Aggregate(0, (current, product) => Math.Max(current, productOrder[(int) product.m_id]));
        }

        protected uint _manageBankAccounts(CBankAccount _acc, bool _update)
        {
            uint outp = 0;
            // Columns shared by insert and update. A person id of 0 is omitted.
            List<KeyValuePair<String, Object>> parms = new List<KeyValuePair<String, Object>>();
            parms.Add(new KeyValuePair<String, Object>("Bank_Name", _acc.m_bank_name));
            parms.Add(new KeyValuePair<String, Object>("Bank_Account", _acc.m_account_number));
            parms.Add(new KeyValuePair<String, Object>("Alias_Name", _acc.m_display_name));
            if (_acc.m_person_id != 0)
                parms.Add(new KeyValuePair<String, Object>("Person_ID", _acc.m_person_id));
            if (!_update)
            {
                outp = CommonClasses.DBUtil.addRowToTable(m_odb, "BankAccounts", parms);
            }
            else
            {
                CommonClasses.DBUtil.updateRowInTable(m_odb, "BankAccounts", parms, _acc.m_account_id, "Account_ID");
            }
            // Raised for both insert and update.
            _callEventListBankAccountsChanged();

            return outp;
        }

        protected uint _managePersonList(CPerson _person, bool _update)
        {
            uint outp = 0;
            List<KeyValuePair<String, Object>> parms = new List<KeyValuePair<String, Object>>();
            parms.Add(new KeyValuePair<String, Object>("display_name", _person.m_display_name));
            parms.Add(new KeyValuePair<String, Object>("extra_data", _person.m_extra_data));
            // An update is keyed on person_id, and 0 is returned in that case.
            if (!_update)
            {
                outp = CommonClasses.DBUtil.addRowToTable(m_odb, "Persons", parms);
            }
            else
            {
                CommonClasses.DBUtil.updateRowInTable(m_odb, "Persons", parms, _person.m_person_id, "person_id");
            }
            // Raised for both insert and update.
            _callEventListPersonsChanged();

            return outp;
        }



        public void removeScheduledTransaction(uint _scheduledId)
        {
            // Looks up the template transaction of the schedule and deletes that transaction row
            // without raising events.
            uint trans_id = (uint)CommonClasses.DBUtil.executeScalar<Int32>(m_odb, SQL_GET_SCHEDULED_TRANSACTION_ID, Transaction, 
                                         new Object[] { new KeyValuePair<String, uint>("ScheduledId", _scheduledId)} );
            removeTransaction(trans_id, false);
        }

        public uint addOrUpdateScheduledTransaction(uint _scheduledId, uint _transactionId, String period, Reminder _reminder)
        {
            // A scheduled id of 0 inserts; see
            // ScheduledTransaction.addOrUpdateScheduledTransaction.
            return ScheduledTransaction.addOrUpdateScheduledTransaction(m_odb, _scheduledId, _transactionId, period, _reminder);
        }
        
        public List<ScheduledTransaction> getAllScheduledTransactions()
        {
            return ScheduledTransaction.getAllScheduledTransactions(OdbObject, Transaction);
        }

        public ScheduledTransaction getScheduledTransaction(uint id)
        {
           return ScheduledTransaction.getScheduledTransaction(id, OdbObject, Transaction);
        }

        public List<DateTime> getScheduledStatistics(uint id)
        {
            return ScheduledTransaction.getStatistics(id, OdbObject, Transaction);
        }

        public void addScheduledStatistic(uint _scheduledTransaction, uint _addTransaction, DateTime _executionDate)
        {
            // Logs one execution of a schedule. A transaction id of 0 is left out of the row.
            List<KeyValuePair<String, Object>> _list = new List<KeyValuePair<String, Object>>();
            _list.Add(new KeyValuePair<String, Object>("ScheduledId", _scheduledTransaction));
            if(_addTransaction!=0)
                _list.Add(new KeyValuePair<String, Object>("TransactionId", _addTransaction));
            _list.Add(new KeyValuePair<String, Object>("date", _executionDate));
            // Written on the Transaction property through OdbObject, which is the same connection
            // as m_odb.
            CommonClasses.DBUtil.addRowToTable(OdbObject, Transaction, "SchedulerStat", _list);
        }

        public void mergeProductCategories(uint destinationCategoryId, uint sourceCategoryId)
        {
            //dodaje wszystkie dzieci do docelowej kategorii
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_MOVE_CHILDREN, null, new object[]{
                    new KeyValuePair<String, uint>("newParent", destinationCategoryId),
                    new KeyValuePair<String, uint>("oldParent", sourceCategoryId)});
            // Purchase lines of the source are moved too, so no purchase still points at the
            // deleted category.
            CommonClasses.DBUtil.executeNonQuery(m_odb, SQL_MERGE_CHILDREN, null, new object[]{
                    new KeyValuePair<String, uint>("newParent", destinationCategoryId),
                    new KeyValuePair<String, uint>("oldParent", sourceCategoryId)});
            //Usuwa kategorie ignoruje dzieci
            var tree = getProductsTree();
            // The source node comes from the tree cache. It is still found there because the cache
            // has not been cleared yet.
            var node = tree.findNode(sourceCategoryId);
            // Only the source group row is deleted; its former children now sit under the
            // destination.
            _removeArticle(node);

            // Clears the tree cache and tells views to reload categories and transactions.
            _callEventListOfArticlesHasChanged();
        }

        private void _callEventListIncomeChanged()
        {
            // These two helpers raise the income and transfer events when at least one handler is
            // attached.
            if (EventListIncomesChanged != null)
                EventListIncomesChanged();
        }

        private void _callEventListTransferChanged()
        {
            if (EventListTransfersChanged != null)
                EventListTransfersChanged();
        }
    }

}
