namespace ExpensesControls
{
	partial class StatisticsControl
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
			this.m_start_label = new System.Windows.Forms.Label();
			this.m_start = new System.Windows.Forms.DateTimePicker();
			this.m_end_label = new System.Windows.Forms.Label();
			this.m_end = new System.Windows.Forms.DateTimePicker();
			this.m_account_label = new System.Windows.Forms.Label();
			this.m_account = new System.Windows.Forms.ComboBox();
			this.m_person_label = new System.Windows.Forms.Label();
			this.m_person = new System.Windows.Forms.ComboBox();
			this.m_category_label = new System.Windows.Forms.Label();
			this.m_up = new System.Windows.Forms.Button();
			this.m_categories = new System.Windows.Forms.ListView();
			this.m_total = new System.Windows.Forms.Label();
			this.m_balance_label = new System.Windows.Forms.Label();
			this.m_balance_account = new System.Windows.Forms.ComboBox();
			this.m_balance = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// m_start_label
			// 
			this.m_start_label.Location = new System.Drawing.Point(8, 11);
			this.m_start_label.Size = new System.Drawing.Size(40, 20);
			this.m_start_label.Text = "From:";
			this.m_start_label.Name = "m_start_label";
			// 
			// m_start
			// 
			this.m_start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_start.ShowCheckBox = true;
			this.m_start.Location = new System.Drawing.Point(50, 8);
			this.m_start.Size = new System.Drawing.Size(120, 20);
			this.m_start.Name = "m_start";
			// 
			// m_end_label
			// 
			this.m_end_label.Location = new System.Drawing.Point(180, 11);
			this.m_end_label.Size = new System.Drawing.Size(30, 20);
			this.m_end_label.Text = "to:";
			this.m_end_label.Name = "m_end_label";
			// 
			// m_end
			// 
			this.m_end.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_end.ShowCheckBox = true;
			this.m_end.Location = new System.Drawing.Point(212, 8);
			this.m_end.Size = new System.Drawing.Size(120, 20);
			this.m_end.Name = "m_end";
			// 
			// m_account_label
			// 
			this.m_account_label.Location = new System.Drawing.Point(8, 39);
			this.m_account_label.Size = new System.Drawing.Size(60, 20);
			this.m_account_label.Text = "Account:";
			this.m_account_label.Name = "m_account_label";
			// 
			// m_account
			// 
			this.m_account.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_account.Location = new System.Drawing.Point(70, 36);
			this.m_account.Size = new System.Drawing.Size(140, 21);
			this.m_account.Name = "m_account";
			this.m_account.SelectedIndexChanged += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_person_label
			// 
			this.m_person_label.Location = new System.Drawing.Point(220, 39);
			this.m_person_label.Size = new System.Drawing.Size(50, 20);
			this.m_person_label.Text = "Person:";
			this.m_person_label.Name = "m_person_label";
			// 
			// m_person
			// 
			this.m_person.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_person.Location = new System.Drawing.Point(272, 36);
			this.m_person.Size = new System.Drawing.Size(140, 21);
			this.m_person.Name = "m_person";
			this.m_person.SelectedIndexChanged += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_category_label
			// 
			this.m_category_label.Location = new System.Drawing.Point(8, 66);
			this.m_category_label.Size = new System.Drawing.Size(310, 20);
			this.m_category_label.Name = "m_category_label";
			// 
			// m_up
			// 
			this.m_up.Location = new System.Drawing.Point(328, 62);
			this.m_up.Size = new System.Drawing.Size(60, 24);
			this.m_up.Text = "Up";
			this.m_up.Name = "m_up";
			this.m_up.Click += new System.EventHandler(this.OnUpClick);
			// 
			// m_categories
			// 
			this.m_categories.FullRowSelect = true;
			this.m_categories.HideSelection = false;
			this.m_categories.View = System.Windows.Forms.View.Details;
			this.m_categories.Location = new System.Drawing.Point(8, 90);
			this.m_categories.Size = new System.Drawing.Size(380, 260);
			this.m_categories.Name = "m_categories";
			this.m_categories.DoubleClick += new System.EventHandler(this.OnCategoryOpened);
			// 
			// m_total
			// 
			this.m_total.Location = new System.Drawing.Point(8, 356);
			this.m_total.Size = new System.Drawing.Size(380, 20);
			this.m_total.Name = "m_total";
			// 
			// m_balance_label
			// 
			this.m_balance_label.Location = new System.Drawing.Point(400, 69);
			this.m_balance_label.Size = new System.Drawing.Size(70, 20);
			this.m_balance_label.Text = "Balance of:";
			this.m_balance_label.Name = "m_balance_label";
			// 
			// m_balance_account
			// 
			this.m_balance_account.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_balance_account.Location = new System.Drawing.Point(480, 66);
			this.m_balance_account.Size = new System.Drawing.Size(140, 21);
			this.m_balance_account.Name = "m_balance_account";
			this.m_balance_account.SelectedIndexChanged += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_balance
			// 
			this.m_balance.FullRowSelect = true;
			this.m_balance.HideSelection = false;
			this.m_balance.View = System.Windows.Forms.View.Details;
			this.m_balance.Location = new System.Drawing.Point(400, 90);
			this.m_balance.Size = new System.Drawing.Size(260, 286);
			this.m_balance.Name = "m_balance";
			// 
			// StatisticsControl
			// 
			this.Size = new System.Drawing.Size(670, 390);
			this.Controls.Add(this.m_start_label);
			this.Controls.Add(this.m_start);
			this.Controls.Add(this.m_end_label);
			this.Controls.Add(this.m_end);
			this.Controls.Add(this.m_account_label);
			this.Controls.Add(this.m_account);
			this.Controls.Add(this.m_person_label);
			this.Controls.Add(this.m_person);
			this.Controls.Add(this.m_category_label);
			this.Controls.Add(this.m_up);
			this.Controls.Add(this.m_categories);
			this.Controls.Add(this.m_total);
			this.Controls.Add(this.m_balance_label);
			this.Controls.Add(this.m_balance_account);
			this.Controls.Add(this.m_balance);
			this.Name = "StatisticsControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_start_label;
		private System.Windows.Forms.DateTimePicker m_start;
		private System.Windows.Forms.Label m_end_label;
		private System.Windows.Forms.DateTimePicker m_end;
		private System.Windows.Forms.Label m_account_label;
		private System.Windows.Forms.ComboBox m_account;
		private System.Windows.Forms.Label m_person_label;
		private System.Windows.Forms.ComboBox m_person;
		private System.Windows.Forms.Label m_category_label;
		private System.Windows.Forms.Button m_up;
		private System.Windows.Forms.ListView m_categories;
		private System.Windows.Forms.Label m_total;
		private System.Windows.Forms.Label m_balance_label;
		private System.Windows.Forms.ComboBox m_balance_account;
		private System.Windows.Forms.ListView m_balance;
	}
}
