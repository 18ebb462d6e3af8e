namespace ExpensesControls
{
	partial class IncomeDialog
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
			this.m_value_label = new System.Windows.Forms.Label();
			this.m_value = new System.Windows.Forms.NumericUpDown();
			this.m_account_label = new System.Windows.Forms.Label();
			this.m_account = new System.Windows.Forms.ComboBox();
			this.m_person_label = new System.Windows.Forms.Label();
			this.m_person = new System.Windows.Forms.ComboBox();
			this.m_description_label = new System.Windows.Forms.Label();
			this.m_description = new System.Windows.Forms.TextBox();
			this.m_transparent = new System.Windows.Forms.CheckBox();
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
			// m_value_label
			// 
			this.m_value_label.Location = new System.Drawing.Point(12, 43);
			this.m_value_label.Size = new System.Drawing.Size(90, 20);
			this.m_value_label.Text = "Value:";
			this.m_value_label.Name = "m_value_label";
			// 
			// m_value
			// 
			this.m_value.DecimalPlaces = 2;
			this.m_value.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.m_value.Location = new System.Drawing.Point(110, 40);
			this.m_value.Size = new System.Drawing.Size(120, 20);
			this.m_value.Name = "m_value";
			// 
			// m_account_label
			// 
			this.m_account_label.Location = new System.Drawing.Point(12, 71);
			this.m_account_label.Size = new System.Drawing.Size(90, 20);
			this.m_account_label.Text = "Account:";
			this.m_account_label.Name = "m_account_label";
			// 
			// m_account
			// 
			this.m_account.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_account.Location = new System.Drawing.Point(110, 68);
			this.m_account.Size = new System.Drawing.Size(200, 21);
			this.m_account.Name = "m_account";
			// 
			// m_person_label
			// 
			this.m_person_label.Location = new System.Drawing.Point(12, 99);
			this.m_person_label.Size = new System.Drawing.Size(90, 20);
			this.m_person_label.Text = "Person:";
			this.m_person_label.Name = "m_person_label";
			// 
			// m_person
			// 
			this.m_person.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_person.Location = new System.Drawing.Point(110, 96);
			this.m_person.Size = new System.Drawing.Size(200, 21);
			this.m_person.Name = "m_person";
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
			// m_transparent
			// 
			this.m_transparent.Location = new System.Drawing.Point(110, 152);
			this.m_transparent.Size = new System.Drawing.Size(260, 20);
			this.m_transparent.Text = "Transparent (not counted as income)";
			this.m_transparent.Name = "m_transparent";
			// 
			// m_ok
			// 
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Location = new System.Drawing.Point(214, 184);
			this.m_ok.Size = new System.Drawing.Size(75, 24);
			this.m_ok.Text = "OK";
			this.m_ok.Name = "m_ok";
			// 
			// m_cancel
			// 
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Location = new System.Drawing.Point(295, 184);
			this.m_cancel.Size = new System.Drawing.Size(75, 24);
			this.m_cancel.Text = "Cancel";
			this.m_cancel.Name = "m_cancel";
			// 
			// IncomeDialog
			// 
			this.AcceptButton = this.m_ok;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(382, 220);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Income";
			this.Controls.Add(this.m_date_label);
			this.Controls.Add(this.m_date);
			this.Controls.Add(this.m_value_label);
			this.Controls.Add(this.m_value);
			this.Controls.Add(this.m_account_label);
			this.Controls.Add(this.m_account);
			this.Controls.Add(this.m_person_label);
			this.Controls.Add(this.m_person);
			this.Controls.Add(this.m_description_label);
			this.Controls.Add(this.m_description);
			this.Controls.Add(this.m_transparent);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.Name = "IncomeDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_date_label;
		private System.Windows.Forms.DateTimePicker m_date;
		private System.Windows.Forms.Label m_value_label;
		private System.Windows.Forms.NumericUpDown m_value;
		private System.Windows.Forms.Label m_account_label;
		private System.Windows.Forms.ComboBox m_account;
		private System.Windows.Forms.Label m_person_label;
		private System.Windows.Forms.ComboBox m_person;
		private System.Windows.Forms.Label m_description_label;
		private System.Windows.Forms.TextBox m_description;
		private System.Windows.Forms.CheckBox m_transparent;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
	}
}
