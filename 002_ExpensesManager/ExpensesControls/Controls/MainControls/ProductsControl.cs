/*
 * Shows and edits the category tree of a CDatabaseManipulator. Setting DBObject moves the
 * subscription to the database's article-list change event to the new database and rebuilds the
 * tree at once. The rebuild handler is wrapped by CViewHelpers.onUiThread. Add, remove, move and
 * find work on the database and then set ActiveProduct, which selects the matching node. Selecting
 * a node updates the link box and raises ActiveProductChanged. The layout flags and SLocations
 * re-run the layout whenever they change and on resize. Read-only mode stops add, edit, remove,
 * move and drag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls.Controls.MainControls
{
	/// <summary>
	/// The category tree of the database with its edit toolbar, find box and link box. Without its
	/// toolbar and read-only it is the product picker of the transaction editor.
	/// </summary>
	public partial class ProductsControl : UserControl
	{
		/// <summary>
		/// Places of the parts, used instead of the default layout when CustomPositions is true.
		/// </summary>
		public struct SLocations
		{
			public bool CustomPositions { get; set; }
			public Point AddProductPosition { get; set; }
			public Point EditProductButton { get; set; }
			public Point RemoveProductButton { get; set; }
			public Point FindProductButton { get; set; }
			public Rectangle FindEditRectangle { get; set; }
			public Rectangle LinkProductRectangle { get; set; }
			public Rectangle TreeProductsRectangle { get; set; }
		}

		public event EventHandler ActiveProductChanged;

		private CDatabaseManipulator m_db;
		private SLocations m_locations;
		private bool m_readonly;
		private bool m_show_labels = true;
		private bool m_visible_toolbar = true;
		private bool m_visible_tree = true;
		/// <summary>
		/// Id of the selected category; 0 means none, and adding then goes under the root.
		/// </summary>
		private uint m_active_product;
		/// <summary>
		/// Kept in a field so the same delegate instance that was subscribed can be unsubscribed
		/// later.
		/// </summary>
		private readonly CDatabaseManipulator.DGVoidFunct m_on_products_changed;

		public ProductsControl()
		{
			InitializeComponent();
			m_on_products_changed = CViewHelpers.onUiThread(this, refreshTree);
			CViewHelpers.firstInTableCell(this);
			_layoutControls();
		}

		public CDatabaseManipulator DBObject
		{
			get { return m_db; }
			set
			{
				if (m_db != null)
					m_db.EventListOfArticlesHasChanged -= m_on_products_changed;
				m_db = value;
				if (m_db != null)
					m_db.EventListOfArticlesHasChanged += m_on_products_changed;
				// Runs even when the value is null, which clears the tree and disables the
				// buttons.
				m_on_products_changed();
			}
		}

		public uint ActiveProduct
		{
			get { return m_active_product; }
			set
			{
				m_active_product = value;
				// An id not in the tree is still stored but leaves the selection as it was;
				// refreshTree applies it again after each rebuild.
				TreeNode v_node = _findNode(m_tree.Nodes, value);
				if (v_node != null)
					m_tree.SelectedNode = v_node;
			}
		}

		public SLocations ControlLocations
		{
			get { return m_locations; }
			set { m_locations = value; _layoutControls(); }
		}

		public bool DatabaseReadonly
		{
			get { return m_readonly; }
			set { m_readonly = value; _updateButtons(); }
		}

		public bool ShowLabels
		{
			get { return m_show_labels; }
			set { m_show_labels = value; _layoutControls(); }
		}

		public bool TransparentBackground
		{
			get { return BackColor == Color.Transparent; }
			set { BackColor = value ? Color.Transparent : SystemColors.Control; }
		}

		public bool VisibleEditToolbar
		{
			get { return m_visible_toolbar; }
			set { m_visible_toolbar = value; _layoutControls(); }
		}

		public bool VisibleProductTree
		{
			get { return m_visible_tree; }
			set { m_visible_tree = value; _layoutControls(); }
		}

		public void enableDisableTabStops(bool _enable)
		{
			foreach (Control v_control in Controls)
				v_control.TabStop = _enable;
		}

		/// <summary>
		/// Asks for a name and a description and adds the category under the selected one.
		/// </summary>
		public void addNewProduct()
		{
			if (m_db == null || !m_db.isConnected() || m_readonly)
				return;
			using (ProductDialog v_dialog = new ProductDialog())
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The new category goes under the selected one, or under the root when nothing
					// is selected.
					uint v_parent = m_active_product != 0 ? m_active_product : m_db.getRoot().m_id;
					// An empty picture path gives picture id 0, meaning no picture.
					uint v_picture = v_dialog.PicturePath.Length > 0 ? m_db.addImage(v_dialog.PicturePath) : 0;
					ActiveProduct = m_db.addGroup(v_dialog.ProductName, v_dialog.Description, v_parent, v_picture);
				}
			}
		}

		public void editProduct()
		{
			CDatabaseManipulator.CProductType v_product = m_active_product != 0 ? m_db.getProductTypeById(m_active_product) : null;
			if (v_product == null || m_readonly)
				return;
			using (ProductDialog v_dialog = new ProductDialog { ProductName = v_product.m_name, Description = v_product.m_description })
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
				{
					// Without a new picture the category keeps its current picture id.
					uint v_picture = v_dialog.PicturePath.Length > 0 ? m_db.addImage(v_dialog.PicturePath) : (uint)v_product.m_picture_id;
					m_db.modifyGroup(v_product.m_id, v_dialog.ProductName, v_dialog.Description, v_picture);
				}
			}
		}

		public void removeProduct()
		{
			// The root category can never be removed.
			if (m_active_product == 0 || m_readonly || m_active_product == m_db.getRoot().m_id)
				return;
			if (CViewHelpers.ask(this, "Remove the category " + m_db.getProductTypeById(m_active_product).m_name + " with its subcategories and their purchases?"))
			{
				// The parent is read before its subtree is removed, then selected in its place.
				uint v_parent = m_db.getProductParentId(m_active_product);
				m_db.removeArticlesTree(m_active_product);
				ActiveProduct = v_parent;
			}
		}

		/// <summary>
		/// Selects the next category whose name holds the text of the find box.
		/// </summary>
		public void findProduct()
		{
			List<CDatabaseManipulator.CProductType> v_products = m_db.getProductList().ToList();
			// FindIndex gives -1 when nothing is selected, so the search starts at 0. Example:
			// with 5 categories and the active one at index 2, the order tried is 3, 4, 0, 1, 2,
			// wrapping around and checking the current category last.
			int v_start = v_products.FindIndex(p => p.m_id == m_active_product) + 1;
			CDatabaseManipulator.CProductType v_found = v_products.Skip(v_start).Concat(v_products.Take(v_start))
				.FirstOrDefault(p => p.m_name.IndexOf(m_find_box.Text, StringComparison.CurrentCultureIgnoreCase) >= 0);
			// An empty find text matches any name, because IndexOf of an empty string returns 0.
			m_find_box.BackColor = v_found == null ? Color.MistyRose : SystemColors.Window;
			if (v_found != null)
				ActiveProduct = v_found.m_id;
		}

		/// <summary>
		/// Moves a category under another one, as a drop in the tree does.
		/// </summary>
		public bool moveProduct(uint _child, uint _parent)
		{
			CDatabaseManipulator.CProductTreeNode v_child = m_db.getProductsTree().findNode(_child);
			// Refuses read-only mode, an unknown child, the root (it has no parent) and a target
			// inside the child's own subtree, which would cut the branch off the tree.
			if (m_readonly || v_child == null || v_child.m_parent == null || v_child.findNode(_parent) != null)
				return false;
			m_db.modifyTree(_parent, _child);
			ActiveProduct = _child;
			return true;
		}

		public void refreshTree()
		{
			// BeginUpdate and EndUpdate stop the tree from redrawing while it is cleared and
			// rebuilt.
			m_tree.BeginUpdate();
			m_tree.Nodes.Clear();
			if (m_db != null && m_db.isConnected())
			{
				// Images are loaded before the nodes, so the picture-id image keys set in _addNode
				// can be resolved.
				m_db.fillImageListWithImages(m_images, true);
				Dictionary<int, int> v_order = m_db.getProductOrder();
				TreeNode v_root = _addNode(m_tree.Nodes, m_db.getProductsTree(), v_order);
				v_root.Expand();
			}
			m_tree.EndUpdate();
			// Selects the stored id again among the new nodes.
			ActiveProduct = m_active_product;
			_updateButtons();
		}

		private TreeNode _addNode(TreeNodeCollection _nodes, CDatabaseManipulator.CProductTreeNode _product, Dictionary<int, int> _order)
		{
			TreeNode v_node = _nodes.Add(_product.m_current.m_name);
			v_node.Tag = _product.m_current.m_id;
			v_node.ToolTipText = _product.m_current.m_description;
			if (_product.m_current.m_picture_id > 0)
				v_node.ImageKey = v_node.SelectedImageKey = _product.m_current.m_picture_id.ToString();
			int v_none;
			// Children listed in _order come first by their position; the rest sort last with
			// int.MaxValue and keep their tree order. Example: order {7:0, 3:1} and children 3, 5,
			// 7 give 7, 3, 5.
			foreach (CDatabaseManipulator.CProductTreeNode v_child in _product.m_child.OrderBy(c => _order.TryGetValue((int)c.m_current.m_id, out v_none) ? v_none : int.MaxValue))
				_addNode(v_node.Nodes, v_child, _order);
			return v_node;
		}

		private TreeNode _findNode(TreeNodeCollection _nodes, uint _id)
		{
			foreach (TreeNode v_node in _nodes)
			{
				// Depth-first; a node is checked before its descendants.
				TreeNode v_found = (uint)v_node.Tag == _id ? v_node : _findNode(v_node.Nodes, _id);
				if (v_found != null)
					return v_found;
			}
			return null;
		}

		private void _updateButtons()
		{
			bool v_connected = m_db != null && m_db.isConnected();
			m_add_button.Enabled = m_edit_button.Enabled = m_remove_button.Enabled = v_connected && !m_readonly;
			m_find_button.Enabled = v_connected;
		}

		private void _layoutControls()
		{
			int v_width = ClientSize.Width, v_height = ClientSize.Height;
			// The link label takes 40 pixels when shown, and the toolbar row pushes the link box
			// down from 4 to 32.
			int v_label = m_show_labels ? 40 : 0;
			int v_top = m_visible_toolbar ? 32 : 4;
			foreach (Control v_control in new Control[] { m_add_button, m_edit_button, m_remove_button, m_find_box, m_find_button })
				v_control.Visible = m_visible_toolbar;
			m_link_label.Visible = m_show_labels;
			m_tree.Visible = m_visible_tree;
			// With custom positions the link label is not moved and keeps its last place.
			if (m_locations.CustomPositions)
			{
				m_add_button.Location = m_locations.AddProductPosition;
				m_edit_button.Location = m_locations.EditProductButton;
				m_remove_button.Location = m_locations.RemoveProductButton;
				m_find_button.Location = m_locations.FindProductButton;
				m_find_box.Bounds = m_locations.FindEditRectangle;
				m_link_box.Bounds = m_locations.LinkProductRectangle;
				m_tree.Bounds = m_locations.TreeProductsRectangle;
			}
			else
			{
				m_add_button.Location = new Point(4, 4);
				m_edit_button.Location = new Point(84, 4);
				m_remove_button.Location = new Point(164, 4);
				// Example at 400×300 with the toolbar and labels shown: find box x 248, width 64;
				// find button x 316; link box x 44, width 348; tree at y 58, 392 wide, 238 high.
				// The Math.Max calls keep every width at least 20.
				m_find_box.Bounds = new Rectangle(248, 6, Math.Max(20, v_width - 336), 20);
				m_find_button.Location = new Point(v_width - 84, 4);
				m_link_label.Location = new Point(4, v_top + 3);
				m_link_box.Bounds = new Rectangle(4 + v_label, v_top, Math.Max(20, v_width - 8 - v_label), 20);
				m_tree.Bounds = new Rectangle(4, v_top + 26, Math.Max(20, v_width - 8), Math.Max(20, v_height - v_top - 30));
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			_layoutControls();
		}

		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			// The tag holds the category id that _addNode stored there.
			m_active_product = (uint)e.Node.Tag;
			m_link_box.Text = m_db.getLinkFromProductID(m_active_product);
			if (ActiveProductChanged != null)
				ActiveProductChanged(this, EventArgs.Empty);
		}

		private void OnLinkKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter || m_db == null)
				return;
			// Enter looks up the category by the typed link; a failed lookup turns the box red.
			CDatabaseManipulator.CProductType v_found = m_db.findTypeByLink(new CSplitLink(m_link_box.Text));
			m_link_box.BackColor = v_found == null ? Color.MistyRose : SystemColors.Window;
			if (v_found != null)
				ActiveProduct = v_found.m_id;
			// Stops the Enter key from reaching the text box.
			e.SuppressKeyPress = true;
		}

		private void OnFindKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				findProduct();
				e.SuppressKeyPress = true;
			}
		}

		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			if (!m_readonly)
				DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) && !m_readonly ? DragDropEffects.Move : DragDropEffects.None;
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			// Drop coordinates come in screen coordinates and are converted to the tree's client
			// area.
			TreeNode v_target = m_tree.GetNodeAt(m_tree.PointToClient(new Point(e.X, e.Y)));
			TreeNode v_dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
			// A refused move returns false, and the tree stays as it was.
			if (v_target != null && v_dragged != null)
				moveProduct((uint)v_dragged.Tag, (uint)v_target.Tag);
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			addNewProduct();
		}

		private void OnEditClick(object sender, EventArgs e)
		{
			editProduct();
		}

		private void OnRemoveClick(object sender, EventArgs e)
		{
			removeProduct();
		}

		private void OnFindClick(object sender, EventArgs e)
		{
			findProduct();
		}
	}
}
