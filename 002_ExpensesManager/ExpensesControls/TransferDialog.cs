/*
 * Edits a CTransfer in place: the constructor copies its fields into the controls, and each read
 * of Transfer writes the controls back into that same object and returns it. Both boxes list the
 * accounts plus a "(none)" entry, and any selection change that leaves them on the same id
 * disables OK.
 */
using System;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// Date, accounts, money and description of a transfer between two accounts.
	/// </summary>
	public partial class TransferDialog : Form
	{
		private readonly CDatabaseManipulator.CTransfer m_transfer;

		public TransferDialog(CDatabaseManipulator _db, CDatabaseManipulator.CTransfer _transfer)
		{
			InitializeComponent();
			m_transfer = _transfer;
			CViewHelpers.fillAccounts(m_from, _db, "(none)");
			CViewHelpers.fillAccounts(m_to, _db, "(none)");
			m_date.Value = _transfer.Date;
			// m_money accepts 0 to 100000000 with two decimals, so a stored Money outside that
			// range makes this assignment throw.
			m_money.Value = (decimal)_transfer.Money;
			CViewHelpers.selectId(m_from, _transfer.AccountFrom);
			CViewHelpers.selectId(m_to, _transfer.AccountTo);
			m_description.Text = _transfer.Description;
		}

		public CDatabaseManipulator.CTransfer Transfer
		{
			get
			{
				m_transfer.Date = m_date.Value;
				m_transfer.Money = (double)m_money.Value;
				m_transfer.AccountFrom = CViewHelpers.selectedId(m_from);
				m_transfer.AccountTo = CViewHelpers.selectedId(m_to);
				m_transfer.Description = m_description.Text;
				return m_transfer;
			}
		}

		private void OnAccountChanged(object sender, EventArgs e)
		{
			m_ok.Enabled = CViewHelpers.selectedId(m_from) != CViewHelpers.selectedId(m_to);
		}
	}
}
