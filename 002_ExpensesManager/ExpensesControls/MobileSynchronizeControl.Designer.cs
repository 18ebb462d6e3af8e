namespace ExpensesControls
{
	partial class MobileSynchronizeControl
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
			this.m_state = new System.Windows.Forms.Label();
			this.m_start = new System.Windows.Forms.Button();
			this.m_stop = new System.Windows.Forms.Button();
			this.m_log = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_state
			// 
			this.m_state.Location = new System.Drawing.Point(8, 12);
			this.m_state.Size = new System.Drawing.Size(300, 20);
			this.m_state.Text = "Not listening";
			this.m_state.Name = "m_state";
			// 
			// m_start
			// 
			this.m_start.Location = new System.Drawing.Point(320, 8);
			this.m_start.Size = new System.Drawing.Size(80, 24);
			this.m_start.Text = "Start";
			this.m_start.Name = "m_start";
			this.m_start.Click += new System.EventHandler(this.OnStartClick);
			// 
			// m_stop
			// 
			this.m_stop.Enabled = false;
			this.m_stop.Location = new System.Drawing.Point(406, 8);
			this.m_stop.Size = new System.Drawing.Size(80, 24);
			this.m_stop.Text = "Stop";
			this.m_stop.Name = "m_stop";
			this.m_stop.Click += new System.EventHandler(this.OnStopClick);
			// 
			// m_log
			// 
			this.m_log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_log.Location = new System.Drawing.Point(8, 40);
			this.m_log.Size = new System.Drawing.Size(584, 352);
			this.m_log.Name = "m_log";
			// 
			// MobileSynchronizeControl
			// 
			this.Size = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.m_state);
			this.Controls.Add(this.m_start);
			this.Controls.Add(this.m_stop);
			this.Controls.Add(this.m_log);
			this.Name = "MobileSynchronizeControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_state;
		private System.Windows.Forms.Button m_start;
		private System.Windows.Forms.Button m_stop;
		private System.Windows.Forms.ListBox m_log;
	}
}
