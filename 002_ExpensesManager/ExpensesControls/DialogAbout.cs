using System;
using System.Reflection;
using System.Windows.Forms;

namespace ExpensesControls
{
	/// <summary>
	/// The program's name and version.
	/// </summary>
	public partial class DialogAbout : Form
	{
		public DialogAbout()
		{
			InitializeComponent();
			Assembly v_program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			m_version.Text = "Version " + v_program.GetName().Version;
		}
	}
}
