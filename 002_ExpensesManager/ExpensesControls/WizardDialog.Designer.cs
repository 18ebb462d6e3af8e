namespace ExpensesControls
{
	partial class WizardDialog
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
			this.m_intro = new System.Windows.Forms.Label();
			this.m_name_label = new System.Windows.Forms.Label();
			this.m_name = new System.Windows.Forms.TextBox();
			this.m_path_label = new System.Windows.Forms.Label();
			this.m_path = new System.Windows.Forms.TextBox();
			this.m_browse = new System.Windows.Forms.Button();
			this.m_example = new System.Windows.Forms.CheckBox();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_intro
			// 
			this.m_intro.Location = new System.Drawing.Point(12, 12);
			this.m_intro.Size = new System.Drawing.Size(420, 36);
			this.m_intro.Text = "Welcome. Give your profile a name and choose the file of its database; a new file starts as a copy of the default database.";
			this.m_intro.Name = "m_intro";
			// 
			// m_name_label
			// 
			this.m_name_label.Location = new System.Drawing.Point(12, 59);
			this.m_name_label.Size = new System.Drawing.Size(80, 20);
			this.m_name_label.Text = "Profile:";
			this.m_name_label.Name = "m_name_label";
			// 
			// m_name
			// 
			this.m_name.Location = new System.Drawing.Point(100, 56);
			this.m_name.Size = new System.Drawing.Size(250, 20);
			this.m_name.Name = "m_name";
			this.m_name.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// m_path_label
			// 
			this.m_path_label.Location = new System.Drawing.Point(12, 87);
			this.m_path_label.Size = new System.Drawing.Size(80, 20);
			this.m_path_label.Text = "Database:";
			this.m_path_label.Name = "m_path_label";
			// 
			// m_path
			// 
			this.m_path.Location = new System.Drawing.Point(100, 84);
			this.m_path.Size = new System.Drawing.Size(250, 20);
			this.m_path.Name = "m_path";
			this.m_path.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// m_browse
			// 
			this.m_browse.Location = new System.Drawing.Point(356, 82);
			this.m_browse.Size = new System.Drawing.Size(75, 24);
			this.m_browse.Text = "Browse...";
			this.m_browse.Name = "m_browse";
			this.m_browse.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// m_example
			// 
			this.m_example.Checked = true;
			this.m_example.Location = new System.Drawing.Point(100, 112);
			this.m_example.Size = new System.Drawing.Size(330, 20);
			this.m_example.Text = "Fill the new database with example data";
			this.m_example.Name = "m_example";
			// 
			// m_ok
			// 
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Enabled = false;
			this.m_ok.Location = new System.Drawing.Point(276, 144);
			this.m_ok.Size = new System.Drawing.Size(75, 24);
			this.m_ok.Text = "OK";
			this.m_ok.Name = "m_ok";
			// 
			// m_cancel
			// 
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Location = new System.Drawing.Point(357, 144);
			this.m_cancel.Size = new System.Drawing.Size(75, 24);
			this.m_cancel.Text = "Cancel";
			this.m_cancel.Name = "m_cancel";
			// 
			// WizardDialog
			// 
			this.AcceptButton = this.m_ok;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(444, 180);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ExpensesManager: first start";
			this.Controls.Add(this.m_intro);
			this.Controls.Add(this.m_name_label);
			this.Controls.Add(this.m_name);
			this.Controls.Add(this.m_path_label);
			this.Controls.Add(this.m_path);
			this.Controls.Add(this.m_browse);
			this.Controls.Add(this.m_example);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.Name = "WizardDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_intro;
		private System.Windows.Forms.Label m_name_label;
		private System.Windows.Forms.TextBox m_name;
		private System.Windows.Forms.Label m_path_label;
		private System.Windows.Forms.TextBox m_path;
		private System.Windows.Forms.Button m_browse;
		private System.Windows.Forms.CheckBox m_example;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
	}
}
