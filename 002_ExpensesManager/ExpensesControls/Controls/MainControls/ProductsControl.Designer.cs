namespace ExpensesControls.Controls.MainControls
{
	partial class ProductsControl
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
			this.components = new System.ComponentModel.Container();
			this.m_add_button = new System.Windows.Forms.Button();
			this.m_edit_button = new System.Windows.Forms.Button();
			this.m_remove_button = new System.Windows.Forms.Button();
			this.m_find_box = new System.Windows.Forms.TextBox();
			this.m_find_button = new System.Windows.Forms.Button();
			this.m_link_label = new System.Windows.Forms.Label();
			this.m_link_box = new System.Windows.Forms.TextBox();
			this.m_tree = new System.Windows.Forms.TreeView();
			this.m_images = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// m_add_button
			// 
			this.m_add_button.Name = "m_add_button";
			this.m_add_button.Size = new System.Drawing.Size(76, 24);
			this.m_add_button.Text = "Add";
			this.m_add_button.Click += new System.EventHandler(this.OnAddClick);
			// 
			// m_edit_button
			// 
			this.m_edit_button.Name = "m_edit_button";
			this.m_edit_button.Size = new System.Drawing.Size(76, 24);
			this.m_edit_button.Text = "Edit";
			this.m_edit_button.Click += new System.EventHandler(this.OnEditClick);
			// 
			// m_remove_button
			// 
			this.m_remove_button.Name = "m_remove_button";
			this.m_remove_button.Size = new System.Drawing.Size(76, 24);
			this.m_remove_button.Text = "Remove";
			this.m_remove_button.Click += new System.EventHandler(this.OnRemoveClick);
			// 
			// m_find_box
			// 
			this.m_find_box.Name = "m_find_box";
			this.m_find_box.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFindKeyDown);
			// 
			// m_find_button
			// 
			this.m_find_button.Name = "m_find_button";
			this.m_find_button.Size = new System.Drawing.Size(80, 24);
			this.m_find_button.Text = "Find";
			this.m_find_button.Click += new System.EventHandler(this.OnFindClick);
			// 
			// m_link_label
			// 
			this.m_link_label.AutoSize = true;
			this.m_link_label.Name = "m_link_label";
			this.m_link_label.Text = "Link:";
			// 
			// m_link_box
			// 
			this.m_link_box.Name = "m_link_box";
			this.m_link_box.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnLinkKeyDown);
			// 
			// m_tree
			// 
			this.m_tree.AllowDrop = true;
			this.m_tree.HideSelection = false;
			this.m_tree.ImageList = this.m_images;
			this.m_tree.Name = "m_tree";
			this.m_tree.ShowNodeToolTips = true;
			this.m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterSelect);
			this.m_tree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
			this.m_tree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			this.m_tree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			// 
			// m_images
			// 
			this.m_images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_images.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// ProductsControl
			// 
			this.Controls.Add(this.m_add_button);
			this.Controls.Add(this.m_edit_button);
			this.Controls.Add(this.m_remove_button);
			this.Controls.Add(this.m_find_box);
			this.Controls.Add(this.m_find_button);
			this.Controls.Add(this.m_link_label);
			this.Controls.Add(this.m_link_box);
			this.Controls.Add(this.m_tree);
			this.Name = "ProductsControl";
			this.Size = new System.Drawing.Size(400, 300);
			this.Resize += new System.EventHandler(this.OnResize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button m_add_button;
		private System.Windows.Forms.Button m_edit_button;
		private System.Windows.Forms.Button m_remove_button;
		private System.Windows.Forms.TextBox m_find_box;
		private System.Windows.Forms.Button m_find_button;
		private System.Windows.Forms.Label m_link_label;
		private System.Windows.Forms.TextBox m_link_box;
		private System.Windows.Forms.TreeView m_tree;
		private System.Windows.Forms.ImageList m_images;
	}
}
