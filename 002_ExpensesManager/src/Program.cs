using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesManager
{
	static class Program
	{
		/// <summary>
		/// Loads the configuration (else the one of the old folder), takes its language and shows
		/// the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			AppConfiguration v_configuration = new AppConfiguration();
			if (!v_configuration.load())
				v_configuration.loadOldCfg(true);
			if (!string.IsNullOrEmpty(v_configuration.getLanguage()))
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(v_configuration.getLanguage());
			Application.Run(new Mainframe(v_configuration));
		}
	}
}
