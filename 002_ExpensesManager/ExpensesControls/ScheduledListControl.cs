/*
 * Shows two lists that are refreshed together: the scheduled transactions, with their period and
 * reminder as text, and the pending occurrences that PendingTransactionsCalculator computes from
 * them. Adding and editing go through TransactionManipulator, which returns a period pattern and a
 * reminder that are then stored with addOrUpdateScheduledTransaction. Every handler ends with
 * refreshLists, and the database event calls it too, so both lists follow each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// The scheduler: scheduled transactions (edited through TransactionManipulator) and the pending
	/// ones that wait to be accepted (copied to their date) or cancelled.
	/// </summary>
	public partial class ScheduledListControl : UserControl
	{
		/// <summary>
		/// Maps the unit letters D, W and M to words; any other letter throws KeyNotFoundException
		/// in describePeriod and in refreshLists.
		/// </summary>
		private static readonly Dictionary<string, string> s_units = new Dictionary<string, string> { { "D", "days" }, { "W", "weeks" }, { "M", "months" } };
		private CDatabaseManipulator m_db;

		public ScheduledListControl()
		{
			InitializeComponent();
			CViewHelpers.firstInTableCell(this);
			m_scheduled.Columns.Add("Description", 220);
			m_scheduled.Columns.Add("Period", 260);
			m_scheduled.Columns.Add("Reminder", 100);
			m_pending.Columns.Add("Date", 100);
			m_pending.Columns.Add("Description", 380);
		}

		public ITransactionManipulator TransactionManipulator { get; set; }

		public CDatabaseManipulator DatabaseManipulator
		{
			get { return m_db; }
			set
			{
				m_db = value;
				// The refresh is wrapped to run on the UI thread. Each assignment subscribes it
				// once more, and the immediate call fills the lists at once.
				CDatabaseManipulator.DGVoidFunct v_refresh = CViewHelpers.onUiThread(this, refreshLists);
				m_db.EventListTransactionsChanged += v_refresh;
				v_refresh();
			}
		}

		/// <summary>
		/// The number of pending transactions, for the Overview.
		/// </summary>
		public int PendingCount
		{
			// The value is read from the list, so it is the count as of the last refreshLists.
			get { return m_pending.Items.Count; }
		}

		public void refreshLists()
		{
			m_scheduled.Items.Clear();
			m_pending.Items.Clear();
			// Both lists are cleared first, so without a connected database they stay empty.
			if (m_db == null || !m_db.isConnected())
				return;
			foreach (CDatabaseManipulator.ScheduledTransaction v_scheduled in m_db.getAllScheduledTransactions())
			{
				Reminder v_reminder = v_scheduled.Reminder;
				// The first character of the reminder text picks the unit: a Value of 3 with a
				// representation starting with "W" shows "3 weeks before".
				CViewHelpers.addItem(m_scheduled, v_scheduled, v_scheduled.Description, describePeriod(v_scheduled.Pattern), v_reminder.Value + " " + s_units[v_reminder.StringRepresentation.Substring(0, 1)] + " before");
			}
			foreach (PendingTransactionsCalculator.PendingTransaction v_pending in new PendingTransactionsCalculator(m_db).calculate().OrderBy(p => p.ExecutionDate))
				CViewHelpers.addItem(m_pending, v_pending, v_pending.ExecutionDate.ToShortDateString(), v_pending.ScheduledTransaction.Description);
		}

		/// <summary>
		/// The parts of a period pattern of stubs/RecurrenceGenerator by name, for example "unit" to "M".
		/// </summary>
		public static Dictionary<string, string> periodParts(string _pattern)
		{
			// Splits "every=3;unit=M;count=4" into every→3, unit→M and count→4. A repeated name
			// throws ArgumentException, and a part without '=' throws IndexOutOfRangeException.
			return _pattern.Split(';').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
		}

		/// <summary>
		/// The period pattern as a text, for example "every 2 weeks from 2026-01-05, 10 times"; empty
		/// for an empty pattern (as an upgraded database holds).
		/// </summary>
		public static string describePeriod(string _pattern)
		{
			// The empty check has to come first, because periodParts throws
			// IndexOutOfRangeException on an empty string.
			if (_pattern.Length == 0)
				return "";
			Dictionary<string, string> v_parts = periodParts(_pattern);
			// An "end" part takes priority over "count"; with every→3, unit→M and count→4, the
			// text is "every 3 months from ", then the start part, then ", 4 times".
			return "every " + v_parts["every"] + " " + s_units[v_parts["unit"]] + " from " + v_parts["start"]
				+ (v_parts.ContainsKey("end") ? " until " + v_parts["end"] : ", " + v_parts["count"] + " times");
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			string v_period;
			Reminder v_reminder;
			uint v_id = TransactionManipulator.addTransaction(true, out v_period, out v_reminder);
			// An id of 0 means no transaction was added; a new entry passes 0 as the scheduled id,
			// while editing passes the existing one.
			if (v_id != 0)
				m_db.addOrUpdateScheduledTransaction(0, v_id, v_period, v_reminder);
			refreshLists();
		}

		private void OnEditClick(object sender, EventArgs e)
		{
			CDatabaseManipulator.ScheduledTransaction v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.ScheduledTransaction>(m_scheduled).FirstOrDefault();
			if (v_selected == null)
				return;
			string v_period = v_selected.Pattern;
			Reminder v_reminder = v_selected.Reminder;
			// The period and reminder start from the selected entry and are stored only when
			// editTransaction returns true.
			if (TransactionManipulator.editTransaction(v_selected.TransactionId, true, ref v_period, ref v_reminder))
				m_db.addOrUpdateScheduledTransaction(v_selected.ScheduledId, v_selected.TransactionId, v_period, v_reminder);
			refreshLists();
		}

		private void OnRemoveClick(object sender, EventArgs e)
		{
			List<CDatabaseManipulator.ScheduledTransaction> v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.ScheduledTransaction>(m_scheduled);
			if (v_selected.Count > 0 && CViewHelpers.ask(this, "Remove " + v_selected.Count + " scheduled transaction(s)?"))
				v_selected.ForEach(s => m_db.removeScheduledTransaction(s.ScheduledId));
			refreshLists();
		}

		private void OnAcceptClick(object sender, EventArgs e)
		{
			PendingTransactionsManipulator v_manipulator = new PendingTransactionsManipulator(m_db);
			// Each selected pending item is accepted in selection order, and the refresh then
			// recomputes what is still pending.
			CViewHelpers.selectedTags<PendingTransactionsCalculator.PendingTransaction>(m_pending).ForEach(v_manipulator.acceptAndAdd);
			refreshLists();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			PendingTransactionsManipulator v_manipulator = new PendingTransactionsManipulator(m_db);
			// Works like accepting, except that each selected item goes through cancelAndAdd.
			CViewHelpers.selectedTags<PendingTransactionsCalculator.PendingTransaction>(m_pending).ForEach(v_manipulator.cancelAndAdd);
			refreshLists();
		}
	}
}
