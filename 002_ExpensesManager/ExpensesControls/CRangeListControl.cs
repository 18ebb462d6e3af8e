using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// What the list views of the shared date range have in common (transactions, incomes,
	/// transfers): the database and its events, the date pickers and a list sorted by column.
	/// </summary>
	public class CRangeListControl : UserControl
	{
		protected CDatabaseManipulator m_db;
		private Dictionary<uint, string> m_account_names = new Dictionary<uint, string>();
		private Dictionary<uint, string> m_person_names = new Dictionary<uint, string>();
		private ListView m_view;
		private ListViewColumnSorter m_sorter;

		public AppConfiguration Configuration { get; set; }

		public CAppCommonGUIElements GUICfg { get; set; }

		public CDatabaseManipulator DBObject
		{
			get { return m_db; }
			set
			{
				m_db = value;
				CDatabaseManipulator.DGVoidFunct v_refresh = CViewHelpers.onUiThread(this, refreshList);
				m_db.EventListTransactionsChanged += v_refresh;
				m_db.EventListIncomesChanged += v_refresh;
				m_db.EventListTransfersChanged += v_refresh;
				m_db.EventListBankAccountsChanged += v_refresh;
				m_db.EventListPersonsChanged += v_refresh;
				v_refresh();
			}
		}

		/// <summary>
		/// Called by the constructor of a view after InitializeComponent and its columns.
		/// </summary>
		protected void initRangeList(ListView _view, DateTimePicker _start, DateTimePicker _end)
		{
			m_view = _view;
			m_sorter = new ListViewColumnSorter { View = _view };
			CViewHelpers.bindRange(_start, _end, () => GUICfg, refreshList);
			CViewHelpers.firstInTableCell(this);
		}

		public void refreshList()
		{
			m_view.BeginUpdate();
			m_view.Items.Clear();
			if (m_db != null && m_db.isConnected() && GUICfg != null)
			{
				m_account_names = CViewHelpers.names(m_db, true);
				m_person_names = CViewHelpers.names(m_db, false);
				fillList(CViewHelpers.rangeStart(GUICfg), CViewHelpers.rangeEnd(GUICfg));
				if (m_sorter.SortColumn >= 0)
					m_sorter.sortByColumn(m_sorter.SortColumn, m_sorter.SortOrder);
			}
			m_view.EndUpdate();
		}

		/// <summary>
		/// The names of the accounts and persons as they were at the last refresh, for the items and
		/// their sorting.
		/// </summary>
		protected string accountName(uint _id)
		{
			return CViewHelpers.name(m_account_names, _id);
		}

		protected string personName(uint _id)
		{
			return CViewHelpers.name(m_person_names, _id);
		}

		/// <summary>
		/// Adds the items of the days from _start to _end.
		/// </summary>
		protected virtual void fillList(DateTime _start, DateTime _end)
		{
		}
	}
}
