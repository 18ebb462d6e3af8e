namespace ExpensesControls
{
	partial class ManageTransfersControl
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
			this.m_add = new System.Windows.Forms.Button();
			this.m_edit = new System.Windows.Forms.Button();
			this.m_remove = new System.Windows.Forms.Button();
			this.m_accounts = new System.Windows.Forms.Button();
			this.m_list = new System.Windows.Forms.ListView();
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
			// m_add
			// 
			this.m_add.Location = new System.Drawing.Point(350, 6);
			this.m_add.Size = new System.Drawing.Size(80, 24);
			this.m_add.Text = "Add";
			this.m_add.Name = "m_add";
			this.m_add.Click += new System.EventHandler(this.OnAddClick);
			// 
			// m_edit
			// 
			this.m_edit.Location = new System.Drawing.Point(436, 6);
			this.m_edit.Size = new System.Drawing.Size(80, 24);
			this.m_edit.Text = "Edit";
			this.m_edit.Name = "m_edit";
			this.m_edit.Click += new System.EventHandler(this.OnEditClick);
			// 
			// m_remove
			// 
			this.m_remove.Location = new System.Drawing.Point(522, 6);
			this.m_remove.Size = new System.Drawing.Size(80, 24);
			this.m_remove.Text = "Remove";
			this.m_remove.Name = "m_remove";
			this.m_remove.Click += new System.EventHandler(this.OnRemoveClick);
			// 
			// m_accounts
			// 
			this.m_accounts.Location = new System.Drawing.Point(608, 6);
			this.m_accounts.Size = new System.Drawing.Size(80, 24);
			this.m_accounts.Text = "Accounts...";
			this.m_accounts.Name = "m_accounts";
			this.m_accounts.Click += new System.EventHandler(this.OnAccountsClick);
			// 
			// m_list
			// 
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_list.Location = new System.Drawing.Point(8, 36);
			this.m_list.Size = new System.Drawing.Size(584, 356);
			this.m_list.Name = "m_list";
			this.m_list.DoubleClick += new System.EventHandler(this.OnEditClick);
			// 
			// ManageTransfersControl
			// 
			this.Size = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.m_start_label);
			this.Controls.Add(this.m_start);
			this.Controls.Add(this.m_end_label);
			this.Controls.Add(this.m_end);
			this.Controls.Add(this.m_add);
			this.Controls.Add(this.m_edit);
			this.Controls.Add(this.m_remove);
			this.Controls.Add(this.m_accounts);
			this.Controls.Add(this.m_list);
			this.Name = "ManageTransfersControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_start_label;
		private System.Windows.Forms.DateTimePicker m_start;
		private System.Windows.Forms.Label m_end_label;
		private System.Windows.Forms.DateTimePicker m_end;
		private System.Windows.Forms.Button m_add;
		private System.Windows.Forms.Button m_edit;
		private System.Windows.Forms.Button m_remove;
		private System.Windows.Forms.Button m_accounts;
		private System.Windows.Forms.ListView m_list;
	}
}
