namespace ExpensesControls
{
	partial class MainViewControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_version = new System.Windows.Forms.Label();
			this.m_no_database = new System.Windows.Forms.Label();
			this.m_summary = new System.Windows.Forms.Panel();
			this.m_products = new System.Windows.Forms.Label();
			this.m_transactions = new System.Windows.Forms.Label();
			this.m_costs = new System.Windows.Forms.Label();
			this.m_incomes = new System.Windows.Forms.Label();
			this.m_pending = new System.Windows.Forms.LinkLabel();
			this.m_add_product = new System.Windows.Forms.LinkLabel();
			this.m_add_transaction = new System.Windows.Forms.LinkLabel();
			this.m_manage_products = new System.Windows.Forms.LinkLabel();
			this.m_manage_transactions = new System.Windows.Forms.LinkLabel();
			this.m_manage_incomes = new System.Windows.Forms.LinkLabel();
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_summary.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_version
			// 
			this.m_version.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.m_version.Location = new System.Drawing.Point(16, 12);
			this.m_version.Size = new System.Drawing.Size(500, 28);
			this.m_version.Name = "m_version";
			// 
			// m_no_database
			// 
			this.m_no_database.Location = new System.Drawing.Point(16, 50);
			this.m_no_database.Size = new System.Drawing.Size(500, 20);
			this.m_no_database.Text = "No database is connected: choose a profile in Configuration.";
			this.m_no_database.Name = "m_no_database";
			// 
			// m_summary
			// 
			this.m_summary.Location = new System.Drawing.Point(16, 50);
			this.m_summary.Size = new System.Drawing.Size(500, 130);
			this.m_summary.Name = "m_summary";
			// 
			// m_products
			// 
			this.m_products.Location = new System.Drawing.Point(0, 0);
			this.m_products.Size = new System.Drawing.Size(500, 20);
			this.m_products.Name = "m_products";
			this.m_summary.Controls.Add(this.m_products);
			// 
			// m_transactions
			// 
			this.m_transactions.Location = new System.Drawing.Point(0, 24);
			this.m_transactions.Size = new System.Drawing.Size(500, 20);
			this.m_transactions.Name = "m_transactions";
			this.m_summary.Controls.Add(this.m_transactions);
			// 
			// m_costs
			// 
			this.m_costs.Location = new System.Drawing.Point(0, 48);
			this.m_costs.Size = new System.Drawing.Size(500, 20);
			this.m_costs.Name = "m_costs";
			this.m_summary.Controls.Add(this.m_costs);
			// 
			// m_incomes
			// 
			this.m_incomes.Location = new System.Drawing.Point(0, 72);
			this.m_incomes.Size = new System.Drawing.Size(500, 20);
			this.m_incomes.Name = "m_incomes";
			this.m_summary.Controls.Add(this.m_incomes);
			// 
			// m_pending
			// 
			this.m_pending.Location = new System.Drawing.Point(0, 96);
			this.m_pending.Size = new System.Drawing.Size(500, 20);
			this.m_pending.Name = "m_pending";
			this.m_pending.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnPending);
			this.m_summary.Controls.Add(this.m_pending);
			// 
			// m_add_product
			// 
			this.m_add_product.Location = new System.Drawing.Point(16, 196);
			this.m_add_product.Size = new System.Drawing.Size(300, 20);
			this.m_add_product.Text = "Add a category";
			this.m_add_product.Name = "m_add_product";
			this.m_add_product.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAddProduct);
			// 
			// m_add_transaction
			// 
			this.m_add_transaction.Location = new System.Drawing.Point(16, 220);
			this.m_add_transaction.Size = new System.Drawing.Size(300, 20);
			this.m_add_transaction.Text = "Add a transaction";
			this.m_add_transaction.Name = "m_add_transaction";
			this.m_add_transaction.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAddTransaction);
			// 
			// m_manage_products
			// 
			this.m_manage_products.Location = new System.Drawing.Point(16, 244);
			this.m_manage_products.Size = new System.Drawing.Size(300, 20);
			this.m_manage_products.Text = "Categories";
			this.m_manage_products.Name = "m_manage_products";
			this.m_manage_products.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnProducts);
			// 
			// m_manage_transactions
			// 
			this.m_manage_transactions.Location = new System.Drawing.Point(16, 268);
			this.m_manage_transactions.Size = new System.Drawing.Size(300, 20);
			this.m_manage_transactions.Text = "Transactions";
			this.m_manage_transactions.Name = "m_manage_transactions";
			this.m_manage_transactions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTransactions);
			// 
			// m_manage_incomes
			// 
			this.m_manage_incomes.Location = new System.Drawing.Point(16, 292);
			this.m_manage_incomes.Size = new System.Drawing.Size(300, 20);
			this.m_manage_incomes.Text = "Incomes";
			this.m_manage_incomes.Name = "m_manage_incomes";
			this.m_manage_incomes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnIncomes);
			// 
			// m_progress
			// 
			this.m_progress.Visible = false;
			this.m_progress.Location = new System.Drawing.Point(16, 330);
			this.m_progress.Size = new System.Drawing.Size(400, 20);
			this.m_progress.Name = "m_progress";
			// 
			// MainViewControl
			// 
			this.Size = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.m_version);
			this.Controls.Add(this.m_no_database);
			this.Controls.Add(this.m_summary);
			this.Controls.Add(this.m_add_product);
			this.Controls.Add(this.m_add_transaction);
			this.Controls.Add(this.m_manage_products);
			this.Controls.Add(this.m_manage_transactions);
			this.Controls.Add(this.m_manage_incomes);
			this.Controls.Add(this.m_progress);
			this.Name = "MainViewControl";
			this.m_summary.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_version;
		private System.Windows.Forms.Label m_no_database;
		private System.Windows.Forms.Panel m_summary;
		private System.Windows.Forms.Label m_products;
		private System.Windows.Forms.Label m_transactions;
		private System.Windows.Forms.Label m_costs;
		private System.Windows.Forms.Label m_incomes;
		private System.Windows.Forms.LinkLabel m_pending;
		private System.Windows.Forms.LinkLabel m_add_product;
		private System.Windows.Forms.LinkLabel m_add_transaction;
		private System.Windows.Forms.LinkLabel m_manage_products;
		private System.Windows.Forms.LinkLabel m_manage_transactions;
		private System.Windows.Forms.LinkLabel m_manage_incomes;
		private System.Windows.Forms.ProgressBar m_progress;
	}
}
