/*
 * Builds a statistics page over the expenses database: the spending under each child of the
 * current category, filtered by the shared date range, an account and a person, and the balance
 * over time of one account or all. Setting Database subscribes the refresh to the database's
 * change events and runs it once. After that, every filter change, category change or database
 * event rebuilds both lists from scratch through refreshStatistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// Spending of each child of a chosen category in the shared date range, for a chosen account and
	/// person (a child is opened by a double click), and the balance over time of an account or of all.
	/// </summary>
	public partial class StatisticsControl : UserControl
	{
		private CDatabaseManipulator m_db;
		/// <summary>
		/// Product id whose children are listed; 0 or an id no longer in the database falls back to
		/// the root on the next refresh.
		/// </summary>
		private uint m_category;
		/// <summary>
		/// Set while refreshStatistics runs, so a nested call made during a refresh returns at once
		/// instead of rebuilding the lists part way through.
		/// </summary>
		private bool m_refreshing;

		public StatisticsControl()
		{
			InitializeComponent();
			CViewHelpers.firstInTableCell(this);
		}

		public AppConfiguration Configuration { get; set; }

		public CAppCommonGUIElements GUICfg { get; set; }

		public CDatabaseManipulator Database
		{
			get { return m_db; }
			set
			{
				m_db = value;
				// Wrapped so that events raised off the UI thread still run the refresh on it; one
				// delegate serves all five events.
				CDatabaseManipulator.DGVoidFunct v_refresh = CViewHelpers.onUiThread(this, refreshStatistics);
				m_db.EventListTransactionsChanged += v_refresh;
				m_db.EventListIncomesChanged += v_refresh;
				m_db.EventListTransfersChanged += v_refresh;
				m_db.EventListBankAccountsChanged += v_refresh;
				m_db.EventListPersonsChanged += v_refresh;
				v_refresh();
			}
		}

		public void initStatisticsControl()
		{
			m_categories.Columns.Add("Category", 240);
			m_categories.Columns.Add("Spending", 120);
			m_balance.Columns.Add("Date", 120);
			m_balance.Columns.Add("Balance", 120);
			// Call once, since the columns are added, not replaced; GUICfg is read through a
			// lambda, so it can be assigned after this call.
			CViewHelpers.bindRange(m_start, m_end, () => GUICfg, refreshStatistics);
		}

		/// <summary>
		/// Shows the children of a category, 0 being the root.
		/// </summary>
		public void openCategory(uint _category)
		{
			m_category = _category;
			refreshStatistics();
		}

		public void refreshStatistics()
		{
			if (m_db == null || !m_db.isConnected() || GUICfg == null || m_refreshing)
				return;
			m_refreshing = true;
			if (m_category == 0 || m_db.getProductTypeById(m_category) == null)
				m_category = m_db.getRoot().m_id;
			CViewHelpers.fillAccounts(m_account, m_db, "(all)");
			CViewHelpers.fillPersons(m_person, m_db, "(all)");
			CViewHelpers.fillAccounts(m_balance_account, m_db, "(all)");
			m_category_label.Text = m_db.getRoot().m_name + @"\" + m_db.getLinkFromProductID(m_category);
			double v_total;
			Dictionary<uint, CDatabaseManipulator.CSumProductInfo> v_sums = m_db.subtypeReportArticles(CViewHelpers.rangeStart(GUICfg), CViewHelpers.rangeEnd(GUICfg), m_category, out v_total,
				CViewHelpers.selectedId(m_account), CViewHelpers.selectedId(m_person));
			m_categories.Items.Clear();
			// Largest spending first; each row's tag is the product id that OnCategoryOpened reads
			// back.
			foreach (CDatabaseManipulator.CSumProductInfo v_sum in v_sums.Values.OrderByDescending(s => s.m_sum))
				CViewHelpers.addItem(m_categories, v_sum.m_product.m_id, v_sum.m_product.m_name, CViewHelpers.money(Configuration, v_sum.m_sum));
			m_total.Text = "Total: " + CViewHelpers.money(Configuration, v_total);
			m_balance.Items.Clear();
			foreach (KeyValuePair<DateTime, double> v_point in m_db.calcAccountMoney(CViewHelpers.selectedId(m_balance_account)))
				CViewHelpers.addItem(m_balance, v_point.Key, v_point.Key.ToShortDateString(), CViewHelpers.money(Configuration, v_point.Value));
			m_refreshing = false;
		}

		private void OnCategoryOpened(object sender, EventArgs e)
		{
			// With several rows selected, each is opened in turn, so the last one stays shown.
			CViewHelpers.selectedTags<uint>(m_categories).ForEach(openCategory);
		}

		private void OnUpClick(object sender, EventArgs e)
		{
			uint v_parent = m_db.getProductParentId(m_category);
			// A parent id of 0 leaves the view where it is, so Up stops at the top level.
			if (v_parent != 0)
				openCategory(v_parent);
		}

		private void OnFilterChanged(object sender, EventArgs e)
		{
			refreshStatistics();
		}
	}
}
