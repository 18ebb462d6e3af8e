namespace ExpensesControls
{
	partial class FormNewVersionAvailable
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
			this.m_info = new System.Windows.Forms.Label();
			this.m_current_label = new System.Windows.Forms.Label();
			this.m_current = new System.Windows.Forms.Label();
			this.m_latest_label = new System.Windows.Forms.Label();
			this.m_latest = new System.Windows.Forms.Label();
			this.m_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_info
			// 
			this.m_info.Location = new System.Drawing.Point(12, 12);
			this.m_info.Size = new System.Drawing.Size(320, 20);
			this.m_info.Text = "A new version of ExpensesManager is available.";
			this.m_info.Name = "m_info";
			// 
			// m_current_label
			// 
			this.m_current_label.Location = new System.Drawing.Point(12, 43);
			this.m_current_label.Size = new System.Drawing.Size(110, 20);
			this.m_current_label.Text = "Your version:";
			this.m_current_label.Name = "m_current_label";
			// 
			// m_current
			// 
			this.m_current.Location = new System.Drawing.Point(130, 43);
			this.m_current.Size = new System.Drawing.Size(150, 20);
			this.m_current.Name = "m_current";
			// 
			// m_latest_label
			// 
			this.m_latest_label.Location = new System.Drawing.Point(12, 67);
			this.m_latest_label.Size = new System.Drawing.Size(110, 20);
			this.m_latest_label.Text = "Latest version:";
			this.m_latest_label.Name = "m_latest_label";
			// 
			// m_latest
			// 
			this.m_latest.Location = new System.Drawing.Point(130, 67);
			this.m_latest.Size = new System.Drawing.Size(150, 20);
			this.m_latest.Name = "m_latest";
			// 
			// m_close
			// 
			this.m_close.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_close.Location = new System.Drawing.Point(257, 100);
			this.m_close.Size = new System.Drawing.Size(75, 24);
			this.m_close.Text = "Close";
			this.m_close.Name = "m_close";
			// 
			// FormNewVersionAvailable
			// 
			this.AcceptButton = this.m_close;
			this.CancelButton = this.m_close;
			this.ClientSize = new System.Drawing.Size(344, 136);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New version";
			this.Controls.Add(this.m_info);
			this.Controls.Add(this.m_current_label);
			this.Controls.Add(this.m_current);
			this.Controls.Add(this.m_latest_label);
			this.Controls.Add(this.m_latest);
			this.Controls.Add(this.m_close);
			this.Name = "FormNewVersionAvailable";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_info;
		private System.Windows.Forms.Label m_current_label;
		private System.Windows.Forms.Label m_current;
		private System.Windows.Forms.Label m_latest_label;
		private System.Windows.Forms.Label m_latest;
		private System.Windows.Forms.Button m_close;
	}
}
