/*
 * Edits the name, description and picture path of a category; OK starts disabled, as set in the
 * designer, until the name holds a non-blank character.
 */
using System;
using System.Windows.Forms;

namespace ExpensesControls
{
	/// <summary>
	/// Name, description and picture file of a category.
	/// </summary>
	public partial class ProductDialog : Form
	{
		public ProductDialog()
		{
			InitializeComponent();
		}

		public string ProductName
		{
			get { return m_name.Text; }
			set { m_name.Text = value; }
		}

		public string Description
		{
			get { return m_description.Text; }
			set { m_description.Text = value; }
		}

		public string PicturePath
		{
			// There is no setter, so the path comes only from typing or from the Browse dialog.
			get { return m_picture.Text; }
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			using (OpenFileDialog v_dialog = new OpenFileDialog { Filter = "Pictures|*.png;*.jpg;*.bmp;*.gif" })
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_picture.Text = v_dialog.FileName;
			}
		}

		private void OnNameChanged(object sender, EventArgs e)
		{
			// Whitespace alone keeps OK disabled; setting ProductName also runs this check through
			// TextChanged.
			m_ok.Enabled = m_name.Text.Trim().Length > 0;
		}
	}
}
