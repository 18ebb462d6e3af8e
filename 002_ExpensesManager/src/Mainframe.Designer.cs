namespace ExpensesManager
{
	partial class Mainframe
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Timer timer1;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainframe));
			ExpensesControls.Controls.MainControls.ProductsControl.SLocations sLocations1 = new ExpensesControls.Controls.MainControls.ProductsControl.SLocations();
			this.m_main_table_layout = new System.Windows.Forms.TableLayoutPanel();
			this.m_products_tree = new ExpensesControls.Controls.MainControls.ProductsControl();
			this.m_left_panel = new System.Windows.Forms.Panel();
			this.c_scheduler_item = new System.Windows.Forms.LinkLabel();
			this.c_button_transfers = new System.Windows.Forms.LinkLabel();
			this.c_button_income = new System.Windows.Forms.LinkLabel();
			this.m_button_exchange = new System.Windows.Forms.LinkLabel();
			this.m_button_about = new System.Windows.Forms.LinkLabel();
			this.m_button_configuration = new System.Windows.Forms.LinkLabel();
			this.m_button_reports = new System.Windows.Forms.LinkLabel();
			this.m_statistics_button = new System.Windows.Forms.LinkLabel();
			this.m_transactions_button = new System.Windows.Forms.LinkLabel();
			this.m_products_button = new System.Windows.Forms.LinkLabel();
			this.m_main_button = new System.Windows.Forms.LinkLabel();
			timer1 = new System.Windows.Forms.Timer(this.components);
			this.m_main_table_layout.SuspendLayout();
			this.m_left_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer1
			// 
			timer1.Enabled = true;
			timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// m_main_table_layout
			// 
			this.m_main_table_layout.AccessibleDescription = null;
			this.m_main_table_layout.AccessibleName = null;
			resources.ApplyResources(this.m_main_table_layout, "m_main_table_layout");
			this.m_main_table_layout.BackColor = System.Drawing.Color.Transparent;
			this.m_main_table_layout.BackgroundImage = null;
			this.m_main_table_layout.Controls.Add(this.m_products_tree, 1, 0);
			this.m_main_table_layout.Controls.Add(this.m_left_panel, 0, 0);
			this.m_main_table_layout.Font = null;
			this.m_main_table_layout.Name = "m_main_table_layout";
			// 
			// m_products_tree
			// 
			this.m_products_tree.AccessibleDescription = null;
			this.m_products_tree.AccessibleName = null;
			this.m_products_tree.ActiveProduct = 0u;
			resources.ApplyResources(this.m_products_tree, "m_products_tree");
			this.m_products_tree.BackgroundImage = null;
			sLocations1.AddProductPosition = new System.Drawing.Point(0, 0);
			sLocations1.CustomPositions = false;
			sLocations1.EditProductButton = new System.Drawing.Point(0, 0);
			sLocations1.FindEditRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			sLocations1.FindProductButton = new System.Drawing.Point(0, 0);
			sLocations1.LinkProductRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			sLocations1.RemoveProductButton = new System.Drawing.Point(0, 0);
			sLocations1.TreeProductsRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.m_products_tree.ControlLocations = sLocations1;
			this.m_products_tree.DatabaseReadonly = false;
			this.m_products_tree.DBObject = null;
			this.m_products_tree.Font = null;
			this.m_products_tree.Name = "m_products_tree";
			this.m_products_tree.ShowLabels = true;
			this.m_products_tree.TransparentBackground = false;
			this.m_products_tree.VisibleEditToolbar = true;
			this.m_products_tree.VisibleProductTree = true;
			// 
			// m_left_panel
			// 
			this.m_left_panel.AccessibleDescription = null;
			this.m_left_panel.AccessibleName = null;
			resources.ApplyResources(this.m_left_panel, "m_left_panel");
			this.m_left_panel.BackColor = System.Drawing.Color.Transparent;
			this.m_left_panel.BackgroundImage = global::ExpensesManager.Properties.Resources.MainBackgroundLeft;
			this.m_left_panel.Controls.Add(this.c_scheduler_item);
			this.m_left_panel.Controls.Add(this.c_button_transfers);
			this.m_left_panel.Controls.Add(this.c_button_income);
			this.m_left_panel.Controls.Add(this.m_button_exchange);
			this.m_left_panel.Controls.Add(this.m_button_about);
			this.m_left_panel.Controls.Add(this.m_button_configuration);
			this.m_left_panel.Controls.Add(this.m_button_reports);
			this.m_left_panel.Controls.Add(this.m_statistics_button);
			this.m_left_panel.Controls.Add(this.m_transactions_button);
			this.m_left_panel.Controls.Add(this.m_products_button);
			this.m_left_panel.Controls.Add(this.m_main_button);
			this.m_left_panel.Font = null;
			this.m_left_panel.Name = "m_left_panel";
			this.m_left_panel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintLeftPanel);
			// 
			// c_scheduler_item
			// 
			this.c_scheduler_item.AccessibleDescription = null;
			this.c_scheduler_item.AccessibleName = null;
			resources.ApplyResources(this.c_scheduler_item, "c_scheduler_item");
			this.c_scheduler_item.BackColor = System.Drawing.Color.Transparent;
			this.c_scheduler_item.LinkColor = System.Drawing.Color.Black;
			this.c_scheduler_item.LinkVisited = true;
			this.c_scheduler_item.Name = "c_scheduler_item";
			this.c_scheduler_item.TabStop = true;
			this.c_scheduler_item.VisitedLinkColor = System.Drawing.Color.Black;
			this.c_scheduler_item.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onScheduler);
			// 
			// c_button_transfers
			// 
			this.c_button_transfers.AccessibleDescription = null;
			this.c_button_transfers.AccessibleName = null;
			resources.ApplyResources(this.c_button_transfers, "c_button_transfers");
			this.c_button_transfers.BackColor = System.Drawing.Color.Transparent;
			this.c_button_transfers.LinkColor = System.Drawing.Color.Black;
			this.c_button_transfers.LinkVisited = true;
			this.c_button_transfers.Name = "c_button_transfers";
			this.c_button_transfers.TabStop = true;
			this.c_button_transfers.VisitedLinkColor = System.Drawing.Color.Black;
			this.c_button_transfers.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickTransfers);
			// 
			// c_button_income
			// 
			this.c_button_income.AccessibleDescription = null;
			this.c_button_income.AccessibleName = null;
			resources.ApplyResources(this.c_button_income, "c_button_income");
			this.c_button_income.BackColor = System.Drawing.Color.Transparent;
			this.c_button_income.LinkColor = System.Drawing.Color.Black;
			this.c_button_income.LinkVisited = true;
			this.c_button_income.Name = "c_button_income";
			this.c_button_income.TabStop = true;
			this.c_button_income.VisitedLinkColor = System.Drawing.Color.Black;
			this.c_button_income.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.c_button_income_LinkClicked);
			// 
			// m_button_exchange
			// 
			this.m_button_exchange.AccessibleDescription = null;
			this.m_button_exchange.AccessibleName = null;
			resources.ApplyResources(this.m_button_exchange, "m_button_exchange");
			this.m_button_exchange.BackColor = System.Drawing.Color.Transparent;
			this.m_button_exchange.Font = null;
			this.m_button_exchange.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_button_exchange.LinkColor = System.Drawing.Color.Black;
			this.m_button_exchange.Name = "m_button_exchange";
			this.m_button_exchange.TabStop = true;
			this.m_button_exchange.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_button_exchange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onButtonDataExchange_Clicked);
			// 
			// m_button_about
			// 
			this.m_button_about.AccessibleDescription = null;
			this.m_button_about.AccessibleName = null;
			resources.ApplyResources(this.m_button_about, "m_button_about");
			this.m_button_about.BackColor = System.Drawing.Color.Transparent;
			this.m_button_about.Font = null;
			this.m_button_about.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_button_about.LinkColor = System.Drawing.Color.Black;
			this.m_button_about.Name = "m_button_about";
			this.m_button_about.TabStop = true;
			this.m_button_about.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_button_about.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickButtonAbout);
			// 
			// m_button_configuration
			// 
			this.m_button_configuration.AccessibleDescription = null;
			this.m_button_configuration.AccessibleName = null;
			resources.ApplyResources(this.m_button_configuration, "m_button_configuration");
			this.m_button_configuration.BackColor = System.Drawing.Color.Transparent;
			this.m_button_configuration.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_button_configuration.LinkColor = System.Drawing.Color.Black;
			this.m_button_configuration.Name = "m_button_configuration";
			this.m_button_configuration.TabStop = true;
			this.m_button_configuration.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_button_configuration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_button_configuration_LinkClicked);
			// 
			// m_button_reports
			// 
			this.m_button_reports.AccessibleDescription = null;
			this.m_button_reports.AccessibleName = null;
			resources.ApplyResources(this.m_button_reports, "m_button_reports");
			this.m_button_reports.BackColor = System.Drawing.Color.Transparent;
			this.m_button_reports.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_button_reports.LinkColor = System.Drawing.Color.Black;
			this.m_button_reports.LinkVisited = true;
			this.m_button_reports.Name = "m_button_reports";
			this.m_button_reports.TabStop = true;
			this.m_button_reports.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_button_reports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnReports);
			// 
			// m_statistics_button
			// 
			this.m_statistics_button.AccessibleDescription = null;
			this.m_statistics_button.AccessibleName = null;
			resources.ApplyResources(this.m_statistics_button, "m_statistics_button");
			this.m_statistics_button.BackColor = System.Drawing.Color.Transparent;
			this.m_statistics_button.LinkColor = System.Drawing.Color.Black;
			this.m_statistics_button.LinkVisited = true;
			this.m_statistics_button.Name = "m_statistics_button";
			this.m_statistics_button.TabStop = true;
			this.m_statistics_button.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_statistics_button.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnStatisticsClicked);
			// 
			// m_transactions_button
			// 
			this.m_transactions_button.AccessibleDescription = null;
			this.m_transactions_button.AccessibleName = null;
			resources.ApplyResources(this.m_transactions_button, "m_transactions_button");
			this.m_transactions_button.BackColor = System.Drawing.Color.Transparent;
			this.m_transactions_button.LinkColor = System.Drawing.Color.Black;
			this.m_transactions_button.LinkVisited = true;
			this.m_transactions_button.Name = "m_transactions_button";
			this.m_transactions_button.TabStop = true;
			this.m_transactions_button.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_transactions_button.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickTransactions);
			// 
			// m_products_button
			// 
			this.m_products_button.AccessibleDescription = null;
			this.m_products_button.AccessibleName = null;
			resources.ApplyResources(this.m_products_button, "m_products_button");
			this.m_products_button.BackColor = System.Drawing.Color.Transparent;
			this.m_products_button.LinkColor = System.Drawing.Color.Black;
			this.m_products_button.LinkVisited = true;
			this.m_products_button.Name = "m_products_button";
			this.m_products_button.TabStop = true;
			this.m_products_button.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_products_button.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnProductsClicked);
			// 
			// m_main_button
			// 
			this.m_main_button.AccessibleDescription = null;
			this.m_main_button.AccessibleName = null;
			resources.ApplyResources(this.m_main_button, "m_main_button");
			this.m_main_button.BackColor = System.Drawing.Color.Transparent;
			this.m_main_button.LinkColor = System.Drawing.Color.Black;
			this.m_main_button.LinkVisited = true;
			this.m_main_button.Name = "m_main_button";
			this.m_main_button.TabStop = true;
			this.m_main_button.VisitedLinkColor = System.Drawing.Color.Black;
			this.m_main_button.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickGeneralButton);
			// 
			// Mainframe
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.BackgroundImage = null;
			this.Controls.Add(this.m_main_table_layout);
			this.DoubleBuffered = true;
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Mainframe";
			this.Shown += new System.EventHandler(this.Mainframe_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Mainframe_FormClosing);
			this.m_main_table_layout.ResumeLayout(false);
			this.m_left_panel.ResumeLayout(false);
			this.m_left_panel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private ExpensesControls.Controls.MainControls.ProductsControl m_products_tree;
		private System.Windows.Forms.TableLayoutPanel m_main_table_layout;
		private System.Windows.Forms.Panel m_left_panel;
		private System.Windows.Forms.LinkLabel m_statistics_button;
		private System.Windows.Forms.LinkLabel m_transactions_button;
		private System.Windows.Forms.LinkLabel m_products_button;
		private System.Windows.Forms.LinkLabel m_main_button;
		private System.Windows.Forms.LinkLabel m_button_reports;
		private System.Windows.Forms.LinkLabel m_button_configuration;
		private System.Windows.Forms.LinkLabel m_button_about;
		private System.Windows.Forms.LinkLabel m_button_exchange;
		private System.Windows.Forms.LinkLabel c_button_income;
		private System.Windows.Forms.LinkLabel c_button_transfers;
		private System.Windows.Forms.LinkLabel c_scheduler_item;
	}
}
