namespace ExpensesControls
{
	partial class CReportControl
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
			this.m_scheme_label = new System.Windows.Forms.Label();
			this.m_scheme = new System.Windows.Forms.ComboBox();
			this.m_start_label = new System.Windows.Forms.Label();
			this.m_start = new System.Windows.Forms.DateTimePicker();
			this.m_end_label = new System.Windows.Forms.Label();
			this.m_end = new System.Windows.Forms.DateTimePicker();
			this.m_generate = new System.Windows.Forms.Button();
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_status = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_scheme_label
			// 
			this.m_scheme_label.Location = new System.Drawing.Point(8, 11);
			this.m_scheme_label.Size = new System.Drawing.Size(60, 20);
			this.m_scheme_label.Text = "Report:";
			this.m_scheme_label.Name = "m_scheme_label";
			// 
			// m_scheme
			// 
			this.m_scheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_scheme.Items.AddRange(new object[] { "Transactions", "Products summary" });
			this.m_scheme.Location = new System.Drawing.Point(70, 8);
			this.m_scheme.Size = new System.Drawing.Size(200, 21);
			this.m_scheme.Name = "m_scheme";
			// 
			// m_start_label
			// 
			this.m_start_label.Location = new System.Drawing.Point(8, 41);
			this.m_start_label.Size = new System.Drawing.Size(60, 20);
			this.m_start_label.Text = "From:";
			this.m_start_label.Name = "m_start_label";
			// 
			// m_start
			// 
			this.m_start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_start.ShowCheckBox = true;
			this.m_start.Location = new System.Drawing.Point(70, 38);
			this.m_start.Size = new System.Drawing.Size(120, 20);
			this.m_start.Name = "m_start";
			// 
			// m_end_label
			// 
			this.m_end_label.Location = new System.Drawing.Point(200, 41);
			this.m_end_label.Size = new System.Drawing.Size(30, 20);
			this.m_end_label.Text = "to:";
			this.m_end_label.Name = "m_end_label";
			// 
			// m_end
			// 
			this.m_end.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_end.ShowCheckBox = true;
			this.m_end.Location = new System.Drawing.Point(232, 38);
			this.m_end.Size = new System.Drawing.Size(120, 20);
			this.m_end.Name = "m_end";
			// 
			// m_generate
			// 
			this.m_generate.Location = new System.Drawing.Point(70, 70);
			this.m_generate.Size = new System.Drawing.Size(100, 24);
			this.m_generate.Text = "Generate...";
			this.m_generate.Name = "m_generate";
			this.m_generate.Click += new System.EventHandler(this.OnGenerateClick);
			// 
			// m_progress
			// 
			this.m_progress.Location = new System.Drawing.Point(70, 104);
			this.m_progress.Size = new System.Drawing.Size(282, 20);
			this.m_progress.Name = "m_progress";
			// 
			// m_status
			// 
			this.m_status.Location = new System.Drawing.Point(70, 130);
			this.m_status.Size = new System.Drawing.Size(500, 20);
			this.m_status.Name = "m_status";
			// 
			// CReportControl
			// 
			this.Size = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.m_scheme_label);
			this.Controls.Add(this.m_scheme);
			this.Controls.Add(this.m_start_label);
			this.Controls.Add(this.m_start);
			this.Controls.Add(this.m_end_label);
			this.Controls.Add(this.m_end);
			this.Controls.Add(this.m_generate);
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.m_status);
			this.Name = "CReportControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_scheme_label;
		private System.Windows.Forms.ComboBox m_scheme;
		private System.Windows.Forms.Label m_start_label;
		private System.Windows.Forms.DateTimePicker m_start;
		private System.Windows.Forms.Label m_end_label;
		private System.Windows.Forms.DateTimePicker m_end;
		private System.Windows.Forms.Button m_generate;
		private System.Windows.Forms.ProgressBar m_progress;
		private System.Windows.Forms.Label m_status;
	}
}
