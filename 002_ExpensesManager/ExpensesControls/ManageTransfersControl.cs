/*
 * Lists the transfers whose date falls in the range of the start and end pickers handed to
 * initRangeList, and changes them through modal dialogs that write straight to m_db. The base
 * class calls fillList with that range. The add, edit and remove handlers change the database but
 * do not refill the list themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// The transfers between accounts of the shared date range, added, edited and removed through the
	/// transfer dialog.
	/// </summary>
	public partial class ManageTransfersControl : CRangeListControl
	{
		public ManageTransfersControl()
		{
			InitializeComponent();
			// There are five columns, in the same order as the five texts that fillList passes to
			// addItem for each row, so keep the two in step when adding or moving a column.
			CViewHelpers.addColumn<CDatabaseManipulator.CTransfer>(m_list, "Date", 100, t => t.Date);
			CViewHelpers.addColumn<CDatabaseManipulator.CTransfer>(m_list, "From", 130, t => accountName(t.AccountFrom));
			CViewHelpers.addColumn<CDatabaseManipulator.CTransfer>(m_list, "To", 130, t => accountName(t.AccountTo));
			CViewHelpers.addColumn<CDatabaseManipulator.CTransfer>(m_list, "Money", 100, t => t.Money);
			CViewHelpers.addColumn<CDatabaseManipulator.CTransfer>(m_list, "Description", 200, t => t.Description);
			// This call comes after the columns are added, because it hands m_list and both
			// pickers to the base class.
			initRangeList(m_list, m_start, m_end);
		}

		protected override void fillList(DateTime _start, DateTime _end)
		{
			// Only the date part of each transfer is compared, and both ends are inclusive, so a
			// transfer late on the end day is still listed.
			foreach (CDatabaseManipulator.CTransfer v_transfer in m_db.getTransfers().Where(t => t.Date.Date >= _start && t.Date.Date <= _end))
			{
				CViewHelpers.addItem(m_list, v_transfer, v_transfer.Date.ToShortDateString(), accountName(v_transfer.AccountFrom),
					accountName(v_transfer.AccountTo), CViewHelpers.money(Configuration, v_transfer.Money), v_transfer.Description);
			}
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			// A new transfer starts with an empty description rather than null.
			using (TransferDialog v_dialog = new TransferDialog(m_db, new CDatabaseManipulator.CTransfer { Description = "" }))
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_db.addTransfer(v_dialog.Transfer);
			}
		}

		private void OnEditClick(object sender, EventArgs e)
		{
			// Only the first selected row is edited, even when several rows are selected.
			CDatabaseManipulator.CTransfer v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.CTransfer>(m_list).FirstOrDefault();
			if (v_selected == null)
				return;
			using (TransferDialog v_dialog = new TransferDialog(m_db, v_selected))
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_db.updateTransfer(v_dialog.Transfer);
			}
		}

		private void OnRemoveClick(object sender, EventArgs e)
		{
			List<CDatabaseManipulator.CTransfer> v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.CTransfer>(m_list);
			// With an empty selection nothing is asked; after a yes, every selected transfer is
			// removed by its TransferId.
			if (v_selected.Count > 0 && CViewHelpers.ask(this, "Remove " + v_selected.Count + " selected transfer(s)?"))
				v_selected.ForEach(i => m_db.removeTransfer(i.TransferId));
		}

		private void OnAccountsClick(object sender, EventArgs e)
		{
			using (AccountsPersonsDialog v_dialog = new AccountsPersonsDialog(m_db))
				v_dialog.ShowDialog(this);
		}
	}
}
