namespace ExpensesControls
{
	partial class DialogAbout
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
			this.m_name = new System.Windows.Forms.Label();
			this.m_version = new System.Windows.Forms.Label();
			this.m_description = new System.Windows.Forms.Label();
			this.m_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_name
			// 
			this.m_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.m_name.Location = new System.Drawing.Point(12, 12);
			this.m_name.Size = new System.Drawing.Size(300, 28);
			this.m_name.Text = "ExpensesManager";
			this.m_name.Name = "m_name";
			// 
			// m_version
			// 
			this.m_version.Location = new System.Drawing.Point(12, 48);
			this.m_version.Size = new System.Drawing.Size(300, 20);
			this.m_version.Name = "m_version";
			// 
			// m_description
			// 
			this.m_description.Location = new System.Drawing.Point(12, 72);
			this.m_description.Size = new System.Drawing.Size(300, 20);
			this.m_description.Text = "Household expenses: costs, incomes and statistics.";
			this.m_description.Name = "m_description";
			// 
			// m_ok
			// 
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Location = new System.Drawing.Point(237, 104);
			this.m_ok.Size = new System.Drawing.Size(75, 24);
			this.m_ok.Text = "OK";
			this.m_ok.Name = "m_ok";
			// 
			// DialogAbout
			// 
			this.AcceptButton = this.m_ok;
			this.CancelButton = this.m_ok;
			this.ClientSize = new System.Drawing.Size(324, 140);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About ExpensesManager";
			this.Controls.Add(this.m_name);
			this.Controls.Add(this.m_version);
			this.Controls.Add(this.m_description);
			this.Controls.Add(this.m_ok);
			this.Name = "DialogAbout";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_name;
		private System.Windows.Forms.Label m_version;
		private System.Windows.Forms.Label m_description;
		private System.Windows.Forms.Button m_ok;
	}
}
