using System;
using System.Windows.Forms;

namespace ExpensesControls
{
	/// <summary>
	/// Tells that a newer version than the running one is available.
	/// </summary>
	public partial class FormNewVersionAvailable : Form
	{
		public FormNewVersionAvailable()
		{
			InitializeComponent();
		}

		public string CurrentVersion
		{
			get { return m_current.Text; }
			set { m_current.Text = value; }
		}

		public string LatestVersion
		{
			get { return m_latest.Text; }
			set { m_latest.Text = value; }
		}
	}
}
