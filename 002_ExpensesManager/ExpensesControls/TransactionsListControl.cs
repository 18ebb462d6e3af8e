/*
 * Lists what m_db.getTransactionsFromTime returns for the range the base class passes to fillList,
 * one row per transaction, with account and person names looked up for each row. The three public
 * methods open a TransactionDialog and write its result to m_db. The button handlers call them
 * with scheduled set to false and ignore period and reminder. Every write path ends with one
 * notifyTransactionsChanged call, after all of its rows are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// The transactions of the shared date range; adds, edits and removes them through the
	/// transaction editor, also for the scheduler (ITransactionManipulator).
	/// </summary>
	public partial class TransactionsListControl : CRangeListControl, ITransactionManipulator
	{
		public TransactionsListControl()
		{
			InitializeComponent();
			CViewHelpers.addColumn<CDatabaseManipulator.CTransaction>(m_list, "Date", 100, t => t.m_time);
			CViewHelpers.addColumn<CDatabaseManipulator.CTransaction>(m_list, "Comment", 220, t => t.m_comment);
			CViewHelpers.addColumn<CDatabaseManipulator.CTransaction>(m_list, "Account", 120, t => accountName(t.m_bank_account_id));
			CViewHelpers.addColumn<CDatabaseManipulator.CTransaction>(m_list, "Person", 120, t => personName(t.m_person_id));
			CViewHelpers.addColumn<CDatabaseManipulator.CTransaction>(m_list, "Sum", 100, t => t.m_sum);
			initRangeList(m_list, m_start, m_end);
		}

		protected override void fillList(DateTime _start, DateTime _end)
		{
			// v_tr is handed to addItem along with its cell texts, and the Edit and Remove
			// handlers read the selected rows back as CTransaction through selectedTags.
			foreach (CDatabaseManipulator.CTransaction v_tr in m_db.getTransactionsFromTime(_start, _end))
			{
				CViewHelpers.addItem(m_list, v_tr, v_tr.m_time.ToShortDateString(), v_tr.m_comment, accountName(v_tr.m_bank_account_id),
					personName(v_tr.m_person_id), CViewHelpers.money(Configuration, v_tr.m_sum));
			}
		}

		/// <summary>
		/// Returns 0 on cancel, with period and reminder left null; otherwise it returns the new
		/// id. The transaction row is written before the purchases because _storePurchases needs
		/// its id, and period and reminder are taken from the dialog only after both are stored.
		/// </summary>
		public uint addTransaction(bool scheduled, out string period, out Reminder reminder)
		{
			period = null;
			reminder = null;
			using (TransactionDialog v_dialog = new TransactionDialog(m_db, Configuration, scheduled))
			{
				if (v_dialog.ShowDialog(this) != DialogResult.OK)
					return 0;
				uint v_id = m_db.addTransaction(v_dialog.Date, v_dialog.Comment, v_dialog.AccountId, v_dialog.PersonId, scheduled, false, false);
				_storePurchases(v_id, v_dialog);
				period = v_dialog.Period;
				reminder = v_dialog.Reminder;
				return v_id;
			}
		}

		/// <summary>
		/// On cancel nothing is written, and false comes back with the ref arguments untouched.
		/// Period and reminder are passed into the dialog only when scheduled is true, yet on OK
		/// they are always replaced by the dialog's values.
		/// </summary>
		public bool editTransaction(uint transid, bool scheduled, ref string period, ref Reminder reminder)
		{
			CDatabaseManipulator.CTransactionInfo v_info = m_db.getTransactionInfoByID(transid);
			using (TransactionDialog v_dialog = new TransactionDialog(m_db, Configuration, scheduled) { Date = v_info.m_time, Comment = v_info.m_comment, AccountId = v_info.m_bank_account_id, PersonId = v_info.m_person_id })
			{
				m_db.getArticlesFromTransaction(transid).ForEach(v_dialog.addPurchase);
				if (scheduled)
				{
					v_dialog.Period = period;
					v_dialog.Reminder = reminder;
				}
				if (v_dialog.ShowDialog(this) != DialogResult.OK)
					return false;
				m_db.modifyTransactionInfo(transid, v_dialog.Comment, v_dialog.Date, v_dialog.AccountId, v_dialog.PersonId, scheduled, false);
				// Purchases are replaced, not merged: every stored one is removed and the dialog's
				// full list is added again, so a purchase deleted in the dialog is gone from the
				// database.
				m_db.removePurchasesFromTransaction(transid, false);
				_storePurchases(transid, v_dialog);
				period = v_dialog.Period;
				reminder = v_dialog.Reminder;
				return true;
			}
		}

		/// <summary>
		/// An empty sequence removes nothing but still sends the notification.
		/// </summary>
		public void removeTransactions(IEnumerable<uint> transactions)
		{
			foreach (uint v_id in transactions)
				m_db.removeTransaction(v_id, false);
			m_db.notifyTransactionsChanged();
		}

		private void _storePurchases(uint _transaction, TransactionDialog _dialog)
		{
			foreach (CDatabaseManipulator.CArticlesForTransaction v_purchase in _dialog.Purchases)
				m_db.addPurchase(_transaction, v_purchase.m_pt.m_id, v_purchase.m_price, v_purchase.m_amount, v_purchase.m_comment, false);
			// This single notification also covers the transaction row that addTransaction or
			// editTransaction wrote just before.
			m_db.notifyTransactionsChanged();
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			string v_period;
			Reminder v_reminder;
			addTransaction(false, out v_period, out v_reminder);
		}

		private void OnEditClick(object sender, EventArgs e)
		{
			string v_period = null;
			Reminder v_reminder = null;
			// With several rows selected, only the first is edited; with none selected, nothing
			// happens.
			CDatabaseManipulator.CTransaction v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.CTransaction>(m_list).FirstOrDefault();
			if (v_selected != null)
				editTransaction(v_selected.m_id, false, ref v_period, ref v_reminder);
		}

		private void OnRemoveClick(object sender, EventArgs e)
		{
			List<CDatabaseManipulator.CTransaction> v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.CTransaction>(m_list);
			if (v_selected.Count > 0 && CViewHelpers.ask(this, "Remove " + v_selected.Count + " selected transaction(s)?"))
				removeTransactions(v_selected.Select(t => t.m_id));
		}
	}
}
