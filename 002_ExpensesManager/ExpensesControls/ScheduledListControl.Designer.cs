namespace ExpensesControls
{
	partial class ScheduledListControl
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
			this.m_scheduled_label = new System.Windows.Forms.Label();
			this.m_add = new System.Windows.Forms.Button();
			this.m_edit = new System.Windows.Forms.Button();
			this.m_remove = new System.Windows.Forms.Button();
			this.m_scheduled = new System.Windows.Forms.ListView();
			this.m_pending_label = new System.Windows.Forms.Label();
			this.m_accept = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_pending = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// m_scheduled_label
			// 
			this.m_scheduled_label.Location = new System.Drawing.Point(8, 11);
			this.m_scheduled_label.Size = new System.Drawing.Size(180, 20);
			this.m_scheduled_label.Text = "Scheduled transactions";
			this.m_scheduled_label.Name = "m_scheduled_label";
			// 
			// m_add
			// 
			this.m_add.Location = new System.Drawing.Point(330, 6);
			this.m_add.Size = new System.Drawing.Size(80, 24);
			this.m_add.Text = "Add";
			this.m_add.Name = "m_add";
			this.m_add.Click += new System.EventHandler(this.OnAddClick);
			// 
			// m_edit
			// 
			this.m_edit.Location = new System.Drawing.Point(416, 6);
			this.m_edit.Size = new System.Drawing.Size(80, 24);
			this.m_edit.Text = "Edit";
			this.m_edit.Name = "m_edit";
			this.m_edit.Click += new System.EventHandler(this.OnEditClick);
			// 
			// m_remove
			// 
			this.m_remove.Location = new System.Drawing.Point(502, 6);
			this.m_remove.Size = new System.Drawing.Size(80, 24);
			this.m_remove.Text = "Remove";
			this.m_remove.Name = "m_remove";
			this.m_remove.Click += new System.EventHandler(this.OnRemoveClick);
			// 
			// m_scheduled
			// 
			this.m_scheduled.FullRowSelect = true;
			this.m_scheduled.HideSelection = false;
			this.m_scheduled.View = System.Windows.Forms.View.Details;
			this.m_scheduled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_scheduled.Location = new System.Drawing.Point(8, 36);
			this.m_scheduled.Size = new System.Drawing.Size(584, 160);
			this.m_scheduled.Name = "m_scheduled";
			this.m_scheduled.DoubleClick += new System.EventHandler(this.OnEditClick);
			// 
			// m_pending_label
			// 
			this.m_pending_label.Location = new System.Drawing.Point(8, 209);
			this.m_pending_label.Size = new System.Drawing.Size(180, 20);
			this.m_pending_label.Text = "Pending transactions";
			this.m_pending_label.Name = "m_pending_label";
			// 
			// m_accept
			// 
			this.m_accept.Location = new System.Drawing.Point(416, 204);
			this.m_accept.Size = new System.Drawing.Size(80, 24);
			this.m_accept.Text = "Accept";
			this.m_accept.Name = "m_accept";
			this.m_accept.Click += new System.EventHandler(this.OnAcceptClick);
			// 
			// m_cancel
			// 
			this.m_cancel.Location = new System.Drawing.Point(502, 204);
			this.m_cancel.Size = new System.Drawing.Size(80, 24);
			this.m_cancel.Text = "Cancel";
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.Click += new System.EventHandler(this.OnCancelClick);
			// 
			// m_pending
			// 
			this.m_pending.FullRowSelect = true;
			this.m_pending.HideSelection = false;
			this.m_pending.View = System.Windows.Forms.View.Details;
			this.m_pending.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pending.Location = new System.Drawing.Point(8, 234);
			this.m_pending.Size = new System.Drawing.Size(584, 158);
			this.m_pending.Name = "m_pending";
			// 
			// ScheduledListControl
			// 
			this.Size = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.m_scheduled_label);
			this.Controls.Add(this.m_add);
			this.Controls.Add(this.m_edit);
			this.Controls.Add(this.m_remove);
			this.Controls.Add(this.m_scheduled);
			this.Controls.Add(this.m_pending_label);
			this.Controls.Add(this.m_accept);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_pending);
			this.Name = "ScheduledListControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_scheduled_label;
		private System.Windows.Forms.Button m_add;
		private System.Windows.Forms.Button m_edit;
		private System.Windows.Forms.Button m_remove;
		private System.Windows.Forms.ListView m_scheduled;
		private System.Windows.Forms.Label m_pending_label;
		private System.Windows.Forms.Button m_accept;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.ListView m_pending;
	}
}
