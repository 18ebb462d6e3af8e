/*
 * Shows the program version, a summary of the connected database, and links that raise events for
 * the host to switch views. Setting UserDatabase subscribes refreshInformation to the database's
 * transaction and income change events and refreshes at once. wizard creates a first profile and
 * database when there is neither a connection nor any profile. Configuration must be set before
 * wizard runs, because wizard reads it directly.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// The Overview: the version, a summary of the database and links to the other views; at a first
	/// start its wizard makes a profile with a database copied from the default one.
	/// </summary>
	public partial class MainViewControl : UserControl
	{
		public delegate void ActionNotify();

		public event ActionNotify EventAddNewProduct;
		public event ActionNotify EventAddNewTransaction;
		public event ActionNotify EventProductsManage;
		public event ActionNotify EventTransactionsManage;
		public event ActionNotify EventManageIncomes;
		public event ActionNotify EventSwitchToPending;

		private CDatabaseManipulator m_db;

		public MainViewControl()
		{
			InitializeComponent();
			CViewHelpers.firstInTableCell(this);
		}

		public AppConfiguration Configuration { get; set; }

		public ScheduledListControl PendingTransactions { get; set; }

		public string Version
		{
			get { return m_version.Text; }
			set { m_version.Text = "ExpensesManager " + value; }
		}

		public CDatabaseManipulator UserDatabase
		{
			get { return m_db; }
			set
			{
				m_db = value;
				// The same wrapped delegate handles both change events and also the first refresh
				// at the end of this setter.
				CDatabaseManipulator.DGVoidFunct v_refresh = CViewHelpers.onUiThread(this, refreshInformation);
				m_db.EventListTransactionsChanged += v_refresh;
				m_db.EventListIncomesChanged += v_refresh;
				v_refresh();
			}
		}

		public void refreshInformation()
		{
			// With no database or no connection, the summary is hidden, the message is shown, the
			// links are disabled and no figures are computed.
			bool v_connected = m_db != null && m_db.isConnected();
			m_summary.Visible = v_connected;
			m_no_database.Visible = !v_connected;
			foreach (LinkLabel v_link in new[] { m_add_product, m_add_transaction, m_manage_products, m_manage_transactions, m_manage_incomes })
				v_link.Enabled = v_connected;
			if (!v_connected)
				return;
			// The range runs from the first of the current month to today, so on the 17th it
			// covers the 1st to the 17th.
			DateTime v_month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			// The pending list is refreshed before its PendingCount is read for the last label.
			if (PendingTransactions != null)
				PendingTransactions.refreshLists();
			m_products.Text = "Categories: " + m_db.getProductList().Count;
			m_transactions.Text = "Transactions: " + m_db.getNumberTransactions();
			m_costs.Text = "Costs this month: " + CViewHelpers.money(Configuration, m_db.calculateCostTransactions(v_month, DateTime.Today));
			m_incomes.Text = "Incomes this month: " + CViewHelpers.money(Configuration, m_db.calculateIncomeFromTimeRange(v_month, DateTime.Today));
			m_pending.Text = "Pending scheduled transactions: " + (PendingTransactions == null ? 0 : PendingTransactions.PendingCount);
		}

		/// <summary>
		/// At a start with no profile and no connected database: asks for a profile name and a
		/// database file, copies the default database there, connects to it as the current profile,
		/// and fills it with example data when asked.
		/// </summary>
		public void wizard()
		{
			// The wizard runs only with no connection and an empty profile list, so it never
			// replaces an existing setup.
			if (m_db.isConnected() || Configuration.Profiles.size() > 0)
				return;
			using (WizardDialog v_dialog = new WizardDialog())
			{
				if (v_dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// An existing file at the chosen path is kept as it is. Only a missing file is
				// created as a copy of the default database.
				if (!File.Exists(v_dialog.DatabasePath))
					File.Copy(AppConfiguration.getApplicationDefaultDatabase(), v_dialog.DatabasePath);
				Configuration.Profiles.addProfile(new AppConfiguration.CProfile { UserName = v_dialog.ProfileName, DatabasePath = v_dialog.DatabasePath });
				Configuration.CurrentUser = v_dialog.ProfileName;
				m_db.setConnectionSource(v_dialog.DatabasePath);
				m_db.Connect();
				// Example data is generated only if connecting to the new file succeeded.
				if (v_dialog.ExampleData && m_db.isConnected())
					_generateExampleData();
			}
			refreshInformation();
		}

		/// <summary>
		/// Starts the generator in the background, then loops until it is no longer busy.
		/// Application.DoEvents lets the ProgressChanged handler move the bar and keeps the window
		/// responsive, with a 20 ms sleep between checks. The method returns only after generation
		/// ends.
		/// </summary>
		private void _generateExampleData()
		{
			DatabaseExampleGenerator v_generator = new DatabaseExampleGenerator(m_db);
			m_progress.Visible = true;
			v_generator.ProgressChanged += (s, e) => m_progress.Value = e.ProgressPercentage;
			v_generator.RunWorkerAsync();
			while (v_generator.IsBusy)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			m_progress.Visible = false;
			// This tells change subscribers, such as the handler added in UserDatabase, to reload
			// after the bulk insert.
			m_db.notifyTransactionsChanged();
		}

		/// <summary>
		/// Each link handler raises its event only when there is a subscriber, so a click with no
		/// subscriber does nothing.
		/// </summary>
		private void OnAddProduct(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (EventAddNewProduct != null)
				EventAddNewProduct();
		}

		private void OnAddTransaction(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (EventAddNewTransaction != null)
				EventAddNewTransaction();
		}

		private void OnProducts(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (EventProductsManage != null)
				EventProductsManage();
		}

		private void OnTransactions(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (EventTransactionsManage != null)
				EventTransactionsManage();
		}

		private void OnIncomes(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (EventManageIncomes != null)
				EventManageIncomes();
		}

		private void OnPending(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (EventSwitchToPending != null)
				EventSwitchToPending();
		}
	}
}
