namespace ExpensesControls
{
	partial class TransferDialog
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
			this.m_from_label = new System.Windows.Forms.Label();
			this.m_from = new System.Windows.Forms.ComboBox();
			this.m_to_label = new System.Windows.Forms.Label();
			this.m_to = new System.Windows.Forms.ComboBox();
			this.m_money_label = new System.Windows.Forms.Label();
			this.m_money = new System.Windows.Forms.NumericUpDown();
			this.m_description_label = new System.Windows.Forms.Label();
			this.m_description = new System.Windows.Forms.TextBox();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_date_label
			// 
			this.m_date_label.Location = new System.Drawing.Point(12, 15);
			this.m_date_label.Size = new System.Drawing.Size(90, 20);
			this.m_date_label.Text = "Date:";
			this.m_date_label.Name = "m_date_label";
			// 
			// m_date
			// 
			this.m_date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_date.Location = new System.Drawing.Point(110, 12);
			this.m_date.Size = new System.Drawing.Size(200, 20);
			this.m_date.Name = "m_date";
			// 
			// m_from_label
			// 
			this.m_from_label.Location = new System.Drawing.Point(12, 43);
			this.m_from_label.Size = new System.Drawing.Size(90, 20);
			this.m_from_label.Text = "From account:";
			this.m_from_label.Name = "m_from_label";
			// 
			// m_from
			// 
			this.m_from.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_from.Location = new System.Drawing.Point(110, 40);
			this.m_from.Size = new System.Drawing.Size(200, 21);
			this.m_from.Name = "m_from";
			this.m_from.SelectedIndexChanged += new System.EventHandler(this.OnAccountChanged);
			// 
			// m_to_label
			// 
			this.m_to_label.Location = new System.Drawing.Point(12, 71);
			this.m_to_label.Size = new System.Drawing.Size(90, 20);
			this.m_to_label.Text = "To account:";
			this.m_to_label.Name = "m_to_label";
			// 
			// m_to
			// 
			this.m_to.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_to.Location = new System.Drawing.Point(110, 68);
			this.m_to.Size = new System.Drawing.Size(200, 21);
			this.m_to.Name = "m_to";
			this.m_to.SelectedIndexChanged += new System.EventHandler(this.OnAccountChanged);
			// 
			// m_money_label
			// 
			this.m_money_label.Location = new System.Drawing.Point(12, 99);
			this.m_money_label.Size = new System.Drawing.Size(90, 20);
			this.m_money_label.Text = "Money:";
			this.m_money_label.Name = "m_money_label";
			// 
			// m_money
			// 
			this.m_money.DecimalPlaces = 2;
			this.m_money.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.m_money.Location = new System.Drawing.Point(110, 96);
			this.m_money.Size = new System.Drawing.Size(120, 20);
			this.m_money.Name = "m_money";
			// 
			// m_description_label
			// 
			this.m_description_label.Location = new System.Drawing.Point(12, 127);
			this.m_description_label.Size = new System.Drawing.Size(90, 20);
			this.m_description_label.Text = "Description:";
			this.m_description_label.Name = "m_description_label";
			// 
			// m_description
			// 
			this.m_description.Location = new System.Drawing.Point(110, 124);
			this.m_description.Size = new System.Drawing.Size(260, 20);
			this.m_description.Name = "m_description";
			// 
			// m_ok
			// 
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Location = new System.Drawing.Point(214, 160);
			this.m_ok.Size = new System.Drawing.Size(75, 24);
			this.m_ok.Text = "OK";
			this.m_ok.Name = "m_ok";
			// 
			// m_cancel
			// 
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Location = new System.Drawing.Point(295, 160);
			this.m_cancel.Size = new System.Drawing.Size(75, 24);
			this.m_cancel.Text = "Cancel";
			this.m_cancel.Name = "m_cancel";
			// 
			// TransferDialog
			// 
			this.AcceptButton = this.m_ok;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(382, 196);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Transfer";
			this.Controls.Add(this.m_date_label);
			this.Controls.Add(this.m_date);
			this.Controls.Add(this.m_from_label);
			this.Controls.Add(this.m_from);
			this.Controls.Add(this.m_to_label);
			this.Controls.Add(this.m_to);
			this.Controls.Add(this.m_money_label);
			this.Controls.Add(this.m_money);
			this.Controls.Add(this.m_description_label);
			this.Controls.Add(this.m_description);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.Name = "TransferDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_date_label;
		private System.Windows.Forms.DateTimePicker m_date;
		private System.Windows.Forms.Label m_from_label;
		private System.Windows.Forms.ComboBox m_from;
		private System.Windows.Forms.Label m_to_label;
		private System.Windows.Forms.ComboBox m_to;
		private System.Windows.Forms.Label m_money_label;
		private System.Windows.Forms.NumericUpDown m_money;
		private System.Windows.Forms.Label m_description_label;
		private System.Windows.Forms.TextBox m_description;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
	}
}
