/*
 * Collects a profile name, a database path and an example-data flag, which the caller reads
 * through the three properties after the dialog closes. The path starts as expenses.mdb in the
 * Personal folder, and browsing does not warn before an existing file is chosen. OK stays disabled
 * until both the trimmed name and the trimmed path are non-empty.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ExpensesControls
{
	/// <summary>
	/// The first-start questions: a profile name, its database file and whether to add example data.
	/// </summary>
	public partial class WizardDialog : Form
	{
		public WizardDialog()
		{
			InitializeComponent();
			m_path.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "expenses.mdb");
		}

		public string ProfileName
		{
			get { return m_name.Text.Trim(); }
		}

		public string DatabasePath
		{
			get { return m_path.Text; }
		}

		public bool ExampleData
		{
			get { return m_example.Checked; }
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			using (SaveFileDialog v_dialog = new SaveFileDialog { Filter = "Database|*.mdb", OverwritePrompt = false, FileName = m_path.Text })
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_path.Text = v_dialog.FileName;
			}
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			m_ok.Enabled = ProfileName.Length > 0 && DatabasePath.Trim().Length > 0;
		}
	}
}
