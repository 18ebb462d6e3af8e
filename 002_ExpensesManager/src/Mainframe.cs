/*
 * Hosts a set of full-size views in column 1 of the main table layout and shows one at a time,
 * switched by the link labels in the left panel. The constructor creates each view, adds it
 * hidden, maps it to its link in m_buttons, and connects the database only when a current profile
 * exists. The database and shared GUI objects reach the views only later, in Mainframe_Shown.
 * activateControlView is the single switch point: it toggles visibility, restyles the links,
 * records m_visible_button and repaints the left panel, whose paint handler draws a highlight
 * behind the active link. A timer enables the data links only while the database is connected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using ExpensesControls;
using ExpensesControls.Controls.MainControls;
using CommonClasses;
using ExpensesManager.Properties;

namespace ExpensesManager
{
	public partial class Mainframe : Form
	{
		/// <summary>
		/// One shared instance, handed to several views in fillDBInformationToControls.
		/// </summary>
		private readonly CAppCommonGUIElements m_common_gui_elements = new CAppCommonGUIElements();
		/// <summary>
		/// Created with an empty source and the UI culture. The constructor connects it only when a
		/// profile is selected, and the same instance is passed to every view.
		/// </summary>
		readonly CDatabaseManipulator m_db =
			new CDatabaseManipulator("", System.Threading.Thread.CurrentThread.CurrentUICulture);
		readonly AppConfiguration m_configuration;
		TransactionsListControl m_transactions_control = new TransactionsListControl();
		ConfigurationControl m_configuration_control;
		MainViewControl m_general_view_control = new MainViewControl();
		StatisticsControl m_statistics_control = new StatisticsControl();
		MobileSynchronizeControl m_mobile_synchronize_control = new MobileSynchronizeControl();
		/// <summary>
		/// Maps each view to the link that activates it. OnPaintLeftPanel indexes this map with
		/// m_visible_button, so every control that can become active must be registered here.
		/// </summary>
		Dictionary<Control, LinkLabel> m_buttons = new Dictionary<Control, LinkLabel>();
		/// <summary>
		/// The about link opens a dialog rather than a view, so this control is never added to the
		/// layout and only serves as its key in m_buttons.
		/// </summary>
		Control m_about_dummy_control = new Control();
		/// <summary>
		/// Holds the currently active view, not a button.
		/// </summary>
		Control m_visible_button;
		CReportControl m_report_control = new CReportControl();
		CheckForUpdates m_check_for_updates = new CheckForUpdates();
		ManageIncomesControl m_income_control = new ManageIncomesControl();
		ManageTransfersControl m_transfers_control = new ManageTransfersControl();
		ScheduledListControl c_scheduled_list = new ScheduledListControl();
		/// <summary>
		/// Image drawn behind the active link by OnPaintLeftPanel.
		/// </summary>
		Bitmap m_highlight_background;
        public Mainframe(CommonClasses.AppConfiguration _cfg)
        {
            m_configuration = _cfg;
            m_configuration_control = new ConfigurationControl(_cfg);
            InitializeComponent();
			SuspendLayout();
            m_check_for_updates.EventNotify += new CheckForUpdates.DNotify(_checkForUpdates);
            m_general_view_control.Configuration = m_configuration;
			m_statistics_control.Configuration = m_configuration;
			m_statistics_control.initStatisticsControl();
			m_transactions_control.Configuration = m_configuration;
			c_scheduled_list.TransactionManipulator = m_transactions_control;
			// With no profiles or no current profile, m_db stays disconnected, and timer1_Tick
			// keeps the data links disabled.
			if (m_configuration.Profiles.size() > 0 && m_configuration.CurrentProfile != null) {
                m_db.setConnectionSource(m_configuration.CurrentProfile.DatabasePath);
                m_db.Connect();
            }
            // Every view goes into the same cell (1,0) that the designer gave m_products_tree, so
            // they overlap and only Visible decides which one shows.
            m_transactions_control.Dock = DockStyle.Fill;
            m_transactions_control.Visible = false;
            m_main_table_layout.Controls.Add(m_transactions_control, 1, 0);

            m_general_view_control.Dock = DockStyle.Fill;
            m_general_view_control.Visible = false;
            m_main_table_layout.Controls.Add(m_general_view_control, 1, 0);
            m_general_view_control.EventAddNewProduct += new MainViewControl.ActionNotify(onAddNewProduct);
            m_general_view_control.EventAddNewTransaction += new MainViewControl.ActionNotify(onAddNewTransaction);
            m_general_view_control.EventProductsManage += new MainViewControl.ActionNotify(onGeneralView_productsManager);
            m_general_view_control.EventTransactionsManage += new MainViewControl.ActionNotify(onGeneralView_transactionsManager);
            m_general_view_control.EventManageIncomes += new MainViewControl.ActionNotify(onGeneralView_manageIncomes);
			m_general_view_control.EventSwitchToPending += new MainViewControl.ActionNotify(onShowSchedulerView);
			m_general_view_control.Version = getApplicationVersion().ToString();
            m_general_view_control.PendingTransactions = c_scheduled_list;

            m_main_table_layout.Controls.Add(m_statistics_control, 1, 0);
            m_statistics_control.Dock = DockStyle.Fill;
            m_statistics_control.Visible = false;

            m_report_control.Configuration = m_configuration;
            m_report_control.Visible = false;
            m_report_control.Dock = DockStyle.Fill;
            m_main_table_layout.Controls.Add(m_report_control, 1, 0);

            m_configuration_control.Visible = false;
            m_configuration_control.Dock = DockStyle.Fill;
            m_main_table_layout.Controls.Add(m_configuration_control, 1, 0);

            m_mobile_synchronize_control.Visible = false;
            m_mobile_synchronize_control.Dock = DockStyle.Fill;
            m_mobile_synchronize_control.setConfiguration(m_configuration);
            m_mobile_synchronize_control.setDatabase(m_db);
            m_main_table_layout.Controls.Add(m_mobile_synchronize_control, 1, 0);
            
            m_income_control.Visible = false;
            m_income_control.Configuration = m_configuration;
            m_income_control.Dock = DockStyle.Fill;
            m_main_table_layout.Controls.Add(m_income_control, 1, 0);
            
            m_transfers_control.Configuration = m_configuration;
            m_transfers_control.Visible = false;
            m_transfers_control.Dock = DockStyle.Fill;
            m_main_table_layout.Controls.Add(m_transfers_control, 1, 0);

			c_scheduled_list.Dock = DockStyle.Fill;
			c_scheduled_list.Visible = false;
			m_main_table_layout.Controls.Add(c_scheduled_list, 1, 0);

            _registerButton(m_general_view_control, m_main_button);
            _registerButton(m_products_tree, m_products_button);
            _registerButton(m_transactions_control, m_transactions_button);
            _registerButton(m_income_control, c_button_income);
            _registerButton(m_transfers_control, c_button_transfers);
            _registerButton(m_statistics_control, m_statistics_button);
            _registerButton(c_scheduled_list, c_scheduler_item);
            _registerButton(m_report_control, m_button_reports);
            _registerButton(m_mobile_synchronize_control, m_button_exchange);
            _registerButton(m_configuration_control, m_button_configuration);
            _registerButton(m_about_dummy_control, m_button_about);
            
            // Overrides the TabStop = true set in the designer for every link.
            foreach (LinkLabel link_lbl in m_buttons.Values)
            {
                link_lbl.TabStop = false;
            }

            // Gives m_visible_button a registered key from the start, since OnPaintLeftPanel looks
            // it up in m_buttons.
            m_visible_button = m_general_view_control;

            System.IO.Stream v_img_stream = Assembly.GetCallingAssembly().GetManifestResourceStream("ExpensesManager.Resources.LeftMenuBackgroundHighlight.png");
            m_highlight_background = new System.Drawing.Bitmap(v_img_stream);
            activateControlView(m_general_view_control);
            ResumeLayout();
		}

		/*
		 * Invokes method of main frame for update internal database data.
		 * This method cannot be invoked from constructor.
		 */
		private void Mainframe_Shown(object sender, EventArgs e)
		{
			// Invalidate plus Update paints the form synchronously before the slow work below runs
			// under the wait cursor.
			Invalidate();
			Update();
			// Disposing WaitCursor restores the default cursor, even if a call inside throws.
			using(new WaitCursor())
			{
				fillDBInformationToControls();
				// Runs after fillDBInformationToControls, so the general view already has the
				// database.
				m_general_view_control.wizard();
				if (m_configuration.getCheckForUpdates()) {
					// The result arrives later through EventNotify, which the constructor wired to
					// _checkForUpdates.
					m_check_for_updates.checkLatestVersionAsynch();
				}

			}
		}

		private void m_button_configuration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			activateControlView(m_configuration_control);
		}

		private void onButtonDataExchange_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			activateControlView(m_mobile_synchronize_control);
		}

		private void OnClickTransfers(object sender, LinkLabelLinkClickedEventArgs e)
		{
			activateControlView(m_transfers_control);
		}

        private static System.Version getApplicationVersion()
        {
            return System.Reflection.Assembly.GetCallingAssembly().GetName().Version;
        }

		private void _checkForUpdates(object _obj)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(
					() => _checkForUpdates(_obj)
				));
				return;
			}
			try
			{
				CheckForUpdates.CVersion v_ver = (_obj as CheckForUpdates).ActualVersion;
				if (v_ver.isValid())
				{
					System.Version v_current_version = getApplicationVersion();
					// System.Version compares component by component: major, minor, build, then
					// revision.
					if (Assembly.GetCallingAssembly().GetName().Version < v_ver.getAsSystemVersion())
					{
						FormNewVersionAvailable v_window = new FormNewVersionAvailable();
						v_window.CurrentVersion = v_current_version.ToString();
						v_window.LatestVersion = v_ver.getAsSystemVersion().ToString();
						v_window.ShowDialog(this);
					}
				}
			}
			catch (Exception)
			{ }
		}
		private void Mainframe_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Stops the pending update check and lets the sync view finish before the form closes.
            // This runs before OnFormClosed saves the configuration.
            m_check_for_updates.interrupt();
			m_mobile_synchronize_control.closingProc();
		}

        private void c_button_income_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Goes through the same path as the general view's EventManageIncomes.
            onGeneralView_manageIncomes();
        }

        /// <summary>
        /// timer1 is enabled in the designer and keeps the default 100 ms interval, so link states
        /// follow the connection within about a tenth of a second.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            bool v_db_connected = (m_db != null && m_db.isConnected());
            // The configuration and overview links are left enabled even while disconnected.
            m_button_exchange.Enabled = v_db_connected;
            c_button_transfers.Enabled = v_db_connected;
            c_scheduler_item.Enabled = v_db_connected;
            m_button_reports.Enabled = v_db_connected;
            c_button_income.Enabled = v_db_connected;
            m_statistics_button.Enabled = v_db_connected;
            m_products_button.Enabled = v_db_connected;
            m_transactions_button.Enabled = v_db_connected;
        }
		#region Private operations
		/* Registers button to actual control.
		 */
		private void _registerButton(Control _c, LinkLabel _ll)
		{
			// Dictionary.Add throws ArgumentException if a control is registered twice.
			m_buttons.Add(_c, _ll);
		}
		
		/*
		 * Fills information about database to certain components.
		 */
		private void fillDBInformationToControls()
		{
            // Called once from Mainframe_Shown. Before that call, these views hold no database
            // reference.
            c_scheduled_list.DatabaseManipulator = m_db;
			m_general_view_control.UserDatabase = m_db;
			m_products_tree.DBObject = m_db;
			m_transactions_control.DBObject = m_db;
			m_statistics_control.Database = m_db;
			// controls fill with common gui elements
			m_report_control.GUICfg = m_common_gui_elements;
			m_transactions_control.GUICfg = m_common_gui_elements;
			m_statistics_control.GUICfg = m_common_gui_elements;
            m_income_control.GUICfg = m_common_gui_elements;
            m_income_control.DBObject = m_db;
			m_transfers_control.GUICfg = m_common_gui_elements;
			m_transfers_control.DBObject = m_db;
		}

		/* Activates control, marked as _ctrl control - makes all other control
		 * invisible.
		 */
		private void activateControlView(Control _ctrl)
		{
			// Only children outside column 0 are toggled, so the left panel stays visible. A
			// control that is not in the layout, such as the about placeholder, would hide every
			// view.
			SuspendLayout();
			foreach (Control _child in m_main_table_layout.Controls)
			{
				if (m_main_table_layout.GetColumn(_child) != 0)
				{
					_child.Visible = (_ctrl == _child);
				}
			}
			// The active link gets LinkVisited false and draws in DarkRed. All others are marked
			// visited and draw in their VisitedLinkColor, which the designer set to black.
			foreach (KeyValuePair<Control, LinkLabel> _b in m_buttons)
			{
				_b.Value.LinkVisited = (_b.Key != _ctrl);
				_b.Value.LinkColor = Color.DarkRed;
			}
			m_visible_button = _ctrl;
			// Repaints the left panel so the highlight moves under the newly active link.
			m_left_panel.Invalidate();
			ResumeLayout(true);
            Refresh();
		}

		#endregion
        #region Notifications from MainViewControl

        private void onGeneralView_productsManager()
        {
            OnProductsClicked(this, null);
        }
        private void onGeneralView_transactionsManager()
        {
            OnClickTransactions(this, null);
        }

        private void onGeneralView_manageIncomes()
        {
            activateControlView(m_income_control);
        }
        #endregion

		#region Buttons events
		private void OnClickTransactions(object sender, LinkLabelLinkClickedEventArgs e)
		{
			activateControlView(m_transactions_control);
		}
		private void OnProductsClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            // Turns the products tree's tab stops on before the tree is shown.
            m_products_tree.enableDisableTabStops(true);
            activateControlView(m_products_tree);
		}		
		private void OnClickGeneralButton(object sender, LinkLabelLinkClickedEventArgs e)
		{
		    // Refreshes the general view's data before showing it.
		    m_general_view_control.refreshInformation();
			activateControlView(m_general_view_control);
		}
		private void OnClickButtonAbout(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens a modal dialog and leaves the current view unchanged.
			using (DialogAbout v_about = new DialogAbout())
				v_about.ShowDialog(this);
		}
		#endregion

		/*
		 * Do operation when mainframe form has been closed.
		 */
		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs after Mainframe_FormClosing has stopped the update check and the sync view.
			m_configuration.save();
		}

		/*
		 * Handler that adds new product to current tree location - if it is possible.
		 */
		private void onAddNewProduct()
		{
			m_products_tree.addNewProduct();
		}

		/*
		 * Handler that adds new transaction to current transaction list.
		 */
		private void onAddNewTransaction()
		{
            // Both out values are ignored here.
            String v_out;
			Reminder v_dummy;
			m_transactions_control.addTransaction(false, out v_out, out v_dummy);
		}

       
        private void OnStatisticsClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            activateControlView(m_statistics_control);
        }
        #region Paint buttons

        private void OnPaintLeftPanel(object sender, PaintEventArgs e)
        {
            // The indexer throws KeyNotFoundException if m_visible_button was never registered.
            Point v_pos = m_buttons[m_visible_button].Location;
            Rectangle v_rect_bg = new Rectangle();
            v_rect_bg.X = 0;
            // Draws a band 50 px tall starting 15 px above the link, across the panel's full
            // width. For example, a link at Y=120 gives a band from Y=105 to Y=155. Source and
            // destination rectangles are the same, so the image is copied at matching coordinates.
            v_rect_bg.Y = v_pos.Y - 15;
            v_rect_bg.Size = new Size(m_left_panel.Size.Width, 50);
            e.Graphics.DrawImage(m_highlight_background, v_rect_bg, v_rect_bg, GraphicsUnit.Pixel);
        }
        #endregion

        private void OnReports(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike the other views, the report view receives the database on every click rather
            // than in fillDBInformationToControls.
            m_report_control.Database = m_db;
            activateControlView(m_report_control);
        }

		private void onScheduler(object sender, LinkLabelLinkClickedEventArgs e)
		{
			onShowSchedulerView();
		}

		private void onShowSchedulerView()
		{
			activateControlView(c_scheduled_list);
		}

		/* Helper class that represents wait cursor when it is called within using operator.
		 */
		private class WaitCursor
			: IDisposable
		{
			/// <summary>
			/// Shows the wait cursor until Dispose resets it to the default, which a using block
			/// guarantees.
			/// </summary>
			public WaitCursor()
			{
				Cursor.Current = Cursors.WaitCursor;
			}

			/* Calls when object is destroyed - returns cursor to default cursor.
			 */
			public void Dispose()
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
