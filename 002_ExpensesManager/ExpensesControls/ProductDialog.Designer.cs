namespace ExpensesControls
{
	partial class ProductDialog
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
			this.m_name_label = new System.Windows.Forms.Label();
			this.m_name = new System.Windows.Forms.TextBox();
			this.m_description_label = new System.Windows.Forms.Label();
			this.m_description = new System.Windows.Forms.TextBox();
			this.m_picture_label = new System.Windows.Forms.Label();
			this.m_picture = new System.Windows.Forms.TextBox();
			this.m_browse = new System.Windows.Forms.Button();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_name_label
			// 
			this.m_name_label.Location = new System.Drawing.Point(12, 15);
			this.m_name_label.Size = new System.Drawing.Size(80, 20);
			this.m_name_label.Text = "Name:";
			// 
			// m_name
			// 
			this.m_name.Location = new System.Drawing.Point(100, 12);
			this.m_name.Name = "m_name";
			this.m_name.Size = new System.Drawing.Size(280, 20);
			this.m_name.TextChanged += new System.EventHandler(this.OnNameChanged);
			// 
			// m_description_label
			// 
			this.m_description_label.Location = new System.Drawing.Point(12, 45);
			this.m_description_label.Size = new System.Drawing.Size(80, 20);
			this.m_description_label.Text = "Description:";
			// 
			// m_description
			// 
			this.m_description.Location = new System.Drawing.Point(100, 42);
			this.m_description.Name = "m_description";
			this.m_description.Size = new System.Drawing.Size(280, 20);
			// 
			// m_picture_label
			// 
			this.m_picture_label.Location = new System.Drawing.Point(12, 75);
			this.m_picture_label.Size = new System.Drawing.Size(80, 20);
			this.m_picture_label.Text = "Picture:";
			// 
			// m_picture
			// 
			this.m_picture.Location = new System.Drawing.Point(100, 72);
			this.m_picture.Name = "m_picture";
			this.m_picture.Size = new System.Drawing.Size(200, 20);
			// 
			// m_browse
			// 
			this.m_browse.Location = new System.Drawing.Point(305, 70);
			this.m_browse.Name = "m_browse";
			this.m_browse.Size = new System.Drawing.Size(75, 24);
			this.m_browse.Text = "Browse...";
			this.m_browse.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// m_ok
			// 
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Enabled = false;
			this.m_ok.Location = new System.Drawing.Point(224, 108);
			this.m_ok.Name = "m_ok";
			this.m_ok.Size = new System.Drawing.Size(75, 24);
			this.m_ok.Text = "OK";
			// 
			// m_cancel
			// 
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Location = new System.Drawing.Point(305, 108);
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.Size = new System.Drawing.Size(75, 24);
			this.m_cancel.Text = "Cancel";
			// 
			// ProductDialog
			// 
			this.AcceptButton = this.m_ok;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(392, 144);
			this.Controls.Add(this.m_name_label);
			this.Controls.Add(this.m_name);
			this.Controls.Add(this.m_description_label);
			this.Controls.Add(this.m_description);
			this.Controls.Add(this.m_picture_label);
			this.Controls.Add(this.m_picture);
			this.Controls.Add(this.m_browse);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProductDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Category";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_name_label;
		private System.Windows.Forms.TextBox m_name;
		private System.Windows.Forms.Label m_description_label;
		private System.Windows.Forms.TextBox m_description;
		private System.Windows.Forms.Label m_picture_label;
		private System.Windows.Forms.TextBox m_picture;
		private System.Windows.Forms.Button m_browse;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
	}
}
