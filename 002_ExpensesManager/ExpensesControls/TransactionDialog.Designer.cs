namespace ExpensesControls
{
	partial class TransactionDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_date_label = new System.Windows.Forms.Label();
			this.m_date = new System.Windows.Forms.DateTimePicker();
			this.m_comment_label = new System.Windows.Forms.Label();
			this.m_comment = new System.Windows.Forms.TextBox();
			this.m_account_label = new System.Windows.Forms.Label();
			this.m_account = new System.Windows.Forms.ComboBox();
			this.m_person_label = new System.Windows.Forms.Label();
			this.m_person = new System.Windows.Forms.ComboBox();
			this.m_products = new ExpensesControls.Controls.MainControls.ProductsControl();
			this.m_amount_label = new System.Windows.Forms.Label();
			this.m_amount = new System.Windows.Forms.NumericUpDown();
			this.m_price_label = new System.Windows.Forms.Label();
			this.m_price = new System.Windows.Forms.NumericUpDown();
			this.m_purchase_comment_label = new System.Windows.Forms.Label();
			this.m_purchase_comment = new System.Windows.Forms.TextBox();
			this.m_add_purchase = new System.Windows.Forms.Button();
			this.m_remove_purchase = new System.Windows.Forms.Button();
			this.m_purchase_list = new System.Windows.Forms.ListView();
			this.m_total = new System.Windows.Forms.Label();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_schedule_group = new System.Windows.Forms.GroupBox();
			this.m_period_start_label = new System.Windows.Forms.Label();
			this.m_period_start = new System.Windows.Forms.DateTimePicker();
			this.m_every_label = new System.Windows.Forms.Label();
			this.m_period_every = new System.Windows.Forms.NumericUpDown();
			this.m_period_unit = new System.Windows.Forms.ComboBox();
			this.m_until = new System.Windows.Forms.RadioButton();
			this.m_period_end = new System.Windows.Forms.DateTimePicker();
			this.m_times = new System.Windows.Forms.RadioButton();
			this.m_period_count = new System.Windows.Forms.NumericUpDown();
			this.m_reminder_label = new System.Windows.Forms.Label();
			this.m_reminder_value = new System.Windows.Forms.NumericUpDown();
			this.m_reminder_unit = new System.Windows.Forms.ComboBox();
			this.m_before_label = new System.Windows.Forms.Label();
			this.m_schedule_group.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_date_label
			// 
			this.m_date_label.Location = new System.Drawing.Point(12, 13);
			this.m_date_label.Size = new System.Drawing.Size(80, 20);
			this.m_date_label.Text = "Date:";
			this.m_date_label.Name = "m_date_label";
			// 
			// m_date
			// 
			this.m_date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_date.Location = new System.Drawing.Point(100, 10);
			this.m_date.Size = new System.Drawing.Size(160, 20);
			this.m_date.Name = "m_date";
			// 
			// m_comment_label
			// 
			this.m_comment_label.Location = new System.Drawing.Point(280, 13);
			this.m_comment_label.Size = new System.Drawing.Size(80, 20);
			this.m_comment_label.Text = "Comment:";
			this.m_comment_label.Name = "m_comment_label";
			// 
			// m_comment
			// 
			this.m_comment.Location = new System.Drawing.Point(360, 10);
			this.m_comment.Size = new System.Drawing.Size(268, 20);
			this.m_comment.Name = "m_comment";
			// 
			// m_account_label
			// 
			this.m_account_label.Location = new System.Drawing.Point(12, 41);
			this.m_account_label.Size = new System.Drawing.Size(80, 20);
			this.m_account_label.Text = "Account:";
			this.m_account_label.Name = "m_account_label";
			// 
			// m_account
			// 
			this.m_account.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_account.Location = new System.Drawing.Point(100, 38);
			this.m_account.Size = new System.Drawing.Size(160, 21);
			this.m_account.Name = "m_account";
			// 
			// m_person_label
			// 
			this.m_person_label.Location = new System.Drawing.Point(280, 41);
			this.m_person_label.Size = new System.Drawing.Size(80, 20);
			this.m_person_label.Text = "Person:";
			this.m_person_label.Name = "m_person_label";
			// 
			// m_person
			// 
			this.m_person.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_person.Location = new System.Drawing.Point(360, 38);
			this.m_person.Size = new System.Drawing.Size(160, 21);
			this.m_person.Name = "m_person";
			// 
			// m_products
			// 
			this.m_products.DatabaseReadonly = true;
			this.m_products.ShowLabels = false;
			this.m_products.VisibleEditToolbar = false;
			this.m_products.Location = new System.Drawing.Point(12, 68);
			this.m_products.Size = new System.Drawing.Size(320, 244);
			this.m_products.Name = "m_products";
			this.m_products.ActiveProductChanged += new System.EventHandler(this.OnProductChanged);
			// 
			// m_amount_label
			// 
			this.m_amount_label.Location = new System.Drawing.Point(344, 73);
			this.m_amount_label.Size = new System.Drawing.Size(80, 20);
			this.m_amount_label.Text = "Amount:";
			this.m_amount_label.Name = "m_amount_label";
			// 
			// m_amount
			// 
			this.m_amount.DecimalPlaces = 3;
			this.m_amount.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
			this.m_amount.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_amount.Location = new System.Drawing.Point(430, 70);
			this.m_amount.Size = new System.Drawing.Size(120, 20);
			this.m_amount.Name = "m_amount";
			// 
			// m_price_label
			// 
			this.m_price_label.Location = new System.Drawing.Point(344, 101);
			this.m_price_label.Size = new System.Drawing.Size(80, 20);
			this.m_price_label.Text = "Price:";
			this.m_price_label.Name = "m_price_label";
			// 
			// m_price
			// 
			this.m_price.DecimalPlaces = 2;
			this.m_price.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.m_price.Location = new System.Drawing.Point(430, 98);
			this.m_price.Size = new System.Drawing.Size(120, 20);
			this.m_price.Name = "m_price";
			// 
			// m_purchase_comment_label
			// 
			this.m_purchase_comment_label.Location = new System.Drawing.Point(344, 129);
			this.m_purchase_comment_label.Size = new System.Drawing.Size(80, 20);
			this.m_purchase_comment_label.Text = "Comment:";
			this.m_purchase_comment_label.Name = "m_purchase_comment_label";
			// 
			// m_purchase_comment
			// 
			this.m_purchase_comment.Location = new System.Drawing.Point(430, 126);
			this.m_purchase_comment.Size = new System.Drawing.Size(198, 20);
			this.m_purchase_comment.Name = "m_purchase_comment";
			// 
			// m_add_purchase
			// 
			this.m_add_purchase.Location = new System.Drawing.Point(430, 156);
			this.m_add_purchase.Size = new System.Drawing.Size(96, 24);
			this.m_add_purchase.Text = "Add purchase";
			this.m_add_purchase.Name = "m_add_purchase";
			this.m_add_purchase.Click += new System.EventHandler(this.OnAddPurchaseClick);
			// 
			// m_remove_purchase
			// 
			this.m_remove_purchase.Location = new System.Drawing.Point(532, 156);
			this.m_remove_purchase.Size = new System.Drawing.Size(96, 24);
			this.m_remove_purchase.Text = "Remove";
			this.m_remove_purchase.Name = "m_remove_purchase";
			this.m_remove_purchase.Click += new System.EventHandler(this.OnRemovePurchaseClick);
			// 
			// m_purchase_list
			// 
			this.m_purchase_list.FullRowSelect = true;
			this.m_purchase_list.HideSelection = false;
			this.m_purchase_list.View = System.Windows.Forms.View.Details;
			this.m_purchase_list.Location = new System.Drawing.Point(12, 320);
			this.m_purchase_list.Size = new System.Drawing.Size(616, 140);
			this.m_purchase_list.Name = "m_purchase_list";
			// 
			// m_total
			// 
			this.m_total.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_total.Location = new System.Drawing.Point(12, 584);
			this.m_total.Size = new System.Drawing.Size(300, 20);
			this.m_total.Name = "m_total";
			// 
			// m_ok
			// 
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Enabled = false;
			this.m_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ok.Location = new System.Drawing.Point(472, 580);
			this.m_ok.Size = new System.Drawing.Size(75, 24);
			this.m_ok.Text = "OK";
			this.m_ok.Name = "m_ok";
			// 
			// m_cancel
			// 
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancel.Location = new System.Drawing.Point(553, 580);
			this.m_cancel.Size = new System.Drawing.Size(75, 24);
			this.m_cancel.Text = "Cancel";
			this.m_cancel.Name = "m_cancel";
			// 
			// m_schedule_group
			// 
			this.m_schedule_group.Location = new System.Drawing.Point(12, 468);
			this.m_schedule_group.Size = new System.Drawing.Size(616, 104);
			this.m_schedule_group.Text = "Period and reminder";
			this.m_schedule_group.Name = "m_schedule_group";
			// 
			// m_period_start_label
			// 
			this.m_period_start_label.Location = new System.Drawing.Point(10, 23);
			this.m_period_start_label.Size = new System.Drawing.Size(50, 20);
			this.m_period_start_label.Text = "From:";
			this.m_period_start_label.Name = "m_period_start_label";
			this.m_schedule_group.Controls.Add(this.m_period_start_label);
			// 
			// m_period_start
			// 
			this.m_period_start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_period_start.Location = new System.Drawing.Point(64, 20);
			this.m_period_start.Size = new System.Drawing.Size(130, 20);
			this.m_period_start.Name = "m_period_start";
			this.m_schedule_group.Controls.Add(this.m_period_start);
			// 
			// m_every_label
			// 
			this.m_every_label.Location = new System.Drawing.Point(204, 23);
			this.m_every_label.Size = new System.Drawing.Size(40, 20);
			this.m_every_label.Text = "every";
			this.m_every_label.Name = "m_every_label";
			this.m_schedule_group.Controls.Add(this.m_every_label);
			// 
			// m_period_every
			// 
			this.m_period_every.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.m_period_every.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_period_every.Location = new System.Drawing.Point(248, 20);
			this.m_period_every.Size = new System.Drawing.Size(60, 20);
			this.m_period_every.Name = "m_period_every";
			this.m_schedule_group.Controls.Add(this.m_period_every);
			// 
			// m_period_unit
			// 
			this.m_period_unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_period_unit.Items.AddRange(new object[] { "days", "weeks", "months" });
			this.m_period_unit.Location = new System.Drawing.Point(314, 20);
			this.m_period_unit.Size = new System.Drawing.Size(90, 21);
			this.m_period_unit.Name = "m_period_unit";
			this.m_schedule_group.Controls.Add(this.m_period_unit);
			// 
			// m_until
			// 
			this.m_until.Checked = true;
			this.m_until.Location = new System.Drawing.Point(10, 48);
			this.m_until.Size = new System.Drawing.Size(54, 20);
			this.m_until.Text = "until";
			this.m_until.Name = "m_until";
			this.m_until.CheckedChanged += new System.EventHandler(this.OnEndChanged);
			this.m_schedule_group.Controls.Add(this.m_until);
			// 
			// m_period_end
			// 
			this.m_period_end.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_period_end.Location = new System.Drawing.Point(64, 47);
			this.m_period_end.Size = new System.Drawing.Size(130, 20);
			this.m_period_end.Name = "m_period_end";
			this.m_schedule_group.Controls.Add(this.m_period_end);
			// 
			// m_times
			// 
			this.m_times.Location = new System.Drawing.Point(204, 48);
			this.m_times.Size = new System.Drawing.Size(54, 20);
			this.m_times.Text = "times:";
			this.m_times.Name = "m_times";
			this.m_times.CheckedChanged += new System.EventHandler(this.OnEndChanged);
			this.m_schedule_group.Controls.Add(this.m_times);
			// 
			// m_period_count
			// 
			this.m_period_count.Enabled = false;
			this.m_period_count.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.m_period_count.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_period_count.Location = new System.Drawing.Point(262, 47);
			this.m_period_count.Size = new System.Drawing.Size(60, 20);
			this.m_period_count.Name = "m_period_count";
			this.m_schedule_group.Controls.Add(this.m_period_count);
			// 
			// m_reminder_label
			// 
			this.m_reminder_label.Location = new System.Drawing.Point(10, 77);
			this.m_reminder_label.Size = new System.Drawing.Size(50, 20);
			this.m_reminder_label.Text = "Remind";
			this.m_reminder_label.Name = "m_reminder_label";
			this.m_schedule_group.Controls.Add(this.m_reminder_label);
			// 
			// m_reminder_value
			// 
			this.m_reminder_value.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.m_reminder_value.Location = new System.Drawing.Point(64, 74);
			this.m_reminder_value.Size = new System.Drawing.Size(60, 20);
			this.m_reminder_value.Name = "m_reminder_value";
			this.m_schedule_group.Controls.Add(this.m_reminder_value);
			// 
			// m_reminder_unit
			// 
			this.m_reminder_unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_reminder_unit.Items.AddRange(new object[] { "days", "weeks", "months" });
			this.m_reminder_unit.Location = new System.Drawing.Point(130, 74);
			this.m_reminder_unit.Size = new System.Drawing.Size(90, 21);
			this.m_reminder_unit.Name = "m_reminder_unit";
			this.m_schedule_group.Controls.Add(this.m_reminder_unit);
			// 
			// m_before_label
			// 
			this.m_before_label.Location = new System.Drawing.Point(226, 77);
			this.m_before_label.Size = new System.Drawing.Size(60, 20);
			this.m_before_label.Text = "before";
			this.m_before_label.Name = "m_before_label";
			this.m_schedule_group.Controls.Add(this.m_before_label);
			// 
			// TransactionDialog
			// 
			this.m_purchase_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { new System.Windows.Forms.ColumnHeader { Text = "Product", Width = 180 }, new System.Windows.Forms.ColumnHeader { Text = "Amount", Width = 80 }, new System.Windows.Forms.ColumnHeader { Text = "Price", Width = 100 }, new System.Windows.Forms.ColumnHeader { Text = "Comment", Width = 140 }, new System.Windows.Forms.ColumnHeader { Text = "Cost", Width = 100 } });
			this.AcceptButton = this.m_ok;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(640, 616);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Transaction";
			this.Controls.Add(this.m_date_label);
			this.Controls.Add(this.m_date);
			this.Controls.Add(this.m_comment_label);
			this.Controls.Add(this.m_comment);
			this.Controls.Add(this.m_account_label);
			this.Controls.Add(this.m_account);
			this.Controls.Add(this.m_person_label);
			this.Controls.Add(this.m_person);
			this.Controls.Add(this.m_products);
			this.Controls.Add(this.m_amount_label);
			this.Controls.Add(this.m_amount);
			this.Controls.Add(this.m_price_label);
			this.Controls.Add(this.m_price);
			this.Controls.Add(this.m_purchase_comment_label);
			this.Controls.Add(this.m_purchase_comment);
			this.Controls.Add(this.m_add_purchase);
			this.Controls.Add(this.m_remove_purchase);
			this.Controls.Add(this.m_purchase_list);
			this.Controls.Add(this.m_total);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_schedule_group);
			this.Name = "TransactionDialog";
			this.m_schedule_group.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_date_label;
		private System.Windows.Forms.DateTimePicker m_date;
		private System.Windows.Forms.Label m_comment_label;
		private System.Windows.Forms.TextBox m_comment;
		private System.Windows.Forms.Label m_account_label;
		private System.Windows.Forms.ComboBox m_account;
		private System.Windows.Forms.Label m_person_label;
		private System.Windows.Forms.ComboBox m_person;
		private ExpensesControls.Controls.MainControls.ProductsControl m_products;
		private System.Windows.Forms.Label m_amount_label;
		private System.Windows.Forms.NumericUpDown m_amount;
		private System.Windows.Forms.Label m_price_label;
		private System.Windows.Forms.NumericUpDown m_price;
		private System.Windows.Forms.Label m_purchase_comment_label;
		private System.Windows.Forms.TextBox m_purchase_comment;
		private System.Windows.Forms.Button m_add_purchase;
		private System.Windows.Forms.Button m_remove_purchase;
		private System.Windows.Forms.ListView m_purchase_list;
		private System.Windows.Forms.Label m_total;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.GroupBox m_schedule_group;
		private System.Windows.Forms.Label m_period_start_label;
		private System.Windows.Forms.DateTimePicker m_period_start;
		private System.Windows.Forms.Label m_every_label;
		private System.Windows.Forms.NumericUpDown m_period_every;
		private System.Windows.Forms.ComboBox m_period_unit;
		private System.Windows.Forms.RadioButton m_until;
		private System.Windows.Forms.DateTimePicker m_period_end;
		private System.Windows.Forms.RadioButton m_times;
		private System.Windows.Forms.NumericUpDown m_period_count;
		private System.Windows.Forms.Label m_reminder_label;
		private System.Windows.Forms.NumericUpDown m_reminder_value;
		private System.Windows.Forms.ComboBox m_reminder_unit;
		private System.Windows.Forms.Label m_before_label;
	}
}
