/*
 * Lists the incomes whose date falls in the range chosen with the two pickers. The constructor
 * defines the columns and then hands the list and pickers to initRangeList, and the base class
 * calls fillList with the range. The buttons use IncomeDialog to add or edit an income, and they
 * call the database to add, update or remove it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// The incomes of the shared date range, added, edited and removed through the income dialog.
	/// </summary>
	public partial class ManageIncomesControl : CRangeListControl
	{
		public ManageIncomesControl()
		{
			InitializeComponent();
			CViewHelpers.addColumn<CDatabaseManipulator.CIncome>(m_list, "Date", 100, i => i.m_date);
			CViewHelpers.addColumn<CDatabaseManipulator.CIncome>(m_list, "Value", 100, i => i.m_value);
			CViewHelpers.addColumn<CDatabaseManipulator.CIncome>(m_list, "Account", 110, i => accountName(i.m_account_id));
			CViewHelpers.addColumn<CDatabaseManipulator.CIncome>(m_list, "Person", 110, i => personName(i.m_person_id));
			CViewHelpers.addColumn<CDatabaseManipulator.CIncome>(m_list, "Description", 160, i => i.m_description);
			CViewHelpers.addColumn<CDatabaseManipulator.CIncome>(m_list, "Transparent", 80, i => i.m_transparent);
			// This runs after the columns are added, so the base class gets the list with its
			// columns already in place.
			initRangeList(m_list, m_start, m_end);
		}

		protected override void fillList(DateTime _start, DateTime _end)
		{
			// Only the date part is compared and both ends are inclusive, so an income at 18:30 on
			// the end day is listed.
			foreach (CDatabaseManipulator.CIncome v_income in m_db.getIncomes().Where(i => i.m_date.Date >= _start && i.m_date.Date <= _end))
			{
				CViewHelpers.addItem(m_list, v_income, v_income.m_date.ToShortDateString(), CViewHelpers.money(Configuration, v_income.m_value),
					accountName(v_income.m_account_id), personName(v_income.m_person_id), v_income.m_description, v_income.m_transparent ? "yes" : "");
			}
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			// A blank income is built here and is stored only if the dialog is closed with OK.
			using (IncomeDialog v_dialog = new IncomeDialog(m_db, new CDatabaseManipulator.CIncome()))
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_db.addIncome(v_dialog.Income);
			}
		}

		private void OnEditClick(object sender, EventArgs e)
		{
			// Only the first selected row is edited. The dialog writes into that listed object
			// itself before updateIncome is called.
			CDatabaseManipulator.CIncome v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.CIncome>(m_list).FirstOrDefault();
			if (v_selected == null)
				return;
			using (IncomeDialog v_dialog = new IncomeDialog(m_db, v_selected))
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_db.updateIncome(v_dialog.Income);
			}
		}

		private void OnRemoveClick(object sender, EventArgs e)
		{
			List<CDatabaseManipulator.CIncome> v_selected = CViewHelpers.selectedTags<CDatabaseManipulator.CIncome>(m_list);
			// One confirmation covers the whole selection, and the incomes are then removed one by
			// one by their id.
			if (v_selected.Count > 0 && CViewHelpers.ask(this, "Remove " + v_selected.Count + " selected income(s)?"))
				v_selected.ForEach(i => m_db.removeIncome(i.m_income_id));
		}

		private void OnAccountsClick(object sender, EventArgs e)
		{
			using (AccountsPersonsDialog v_dialog = new AccountsPersonsDialog(m_db))
				v_dialog.ShowDialog(this);
		}
	}
}
