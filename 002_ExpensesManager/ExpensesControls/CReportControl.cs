using System;
using System.IO;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// Writes an HTML report of the shared date range, of transactions or a products summary, to a
	/// file the user chooses.
	/// </summary>
	public partial class CReportControl : UserControl
	{
		public CReportControl()
		{
			InitializeComponent();
			CViewHelpers.firstInTableCell(this);
			m_scheme.SelectedIndex = 0;
			CViewHelpers.bindRange(m_start, m_end, () => GUICfg, () => { });
		}

		public AppConfiguration Configuration { get; set; }

		public CDatabaseManipulator Database { get; set; }

		public CAppCommonGUIElements GUICfg { get; set; }

		/// <summary>
		/// Generates the report of the chosen scheme and writes it to _path.
		/// </summary>
		public void saveReport(string _path)
		{
			CGenerateReportHtml v_report = new CGenerateReportHtml(CViewHelpers.currency(Configuration)) { Database = Database };
			v_report.EventProgress += (x, p) =>
			{
				m_progress.Value = (int)(x * 100);
				Application.DoEvents();
			};
			File.WriteAllText(_path, v_report.generateHtml(CViewHelpers.rangeStart(GUICfg), CViewHelpers.rangeEnd(GUICfg), m_scheme.SelectedIndex, null));
			m_status.Text = "Saved " + _path;
		}

		private void OnGenerateClick(object sender, EventArgs e)
		{
			using (SaveFileDialog v_dialog = new SaveFileDialog { Filter = "HTML|*.html", FileName = "report.html" })
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					saveReport(v_dialog.FileName);
			}
		}
	}
}
