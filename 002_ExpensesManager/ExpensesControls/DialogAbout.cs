using System;
using System.Windows.Forms;

namespace ExpensesControls
{
	/// <summary>
	/// The program's name and version: the version of the assembly of the window that opens it.
	/// </summary>
	public partial class DialogAbout : Form
	{
		public DialogAbout()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_version.Text = "Version " + (Owner ?? this).GetType().Assembly.GetName().Version;
		}
	}
}
