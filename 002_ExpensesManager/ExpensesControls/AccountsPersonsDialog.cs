/*
 * Each button writes straight to the database and then calls _refresh, which rebuilds both lists
 * and the owner box from it. The list rows carry their record objects as Tags, so selection
 * handlers and the Change and Remove buttons read the records back from the rows rather than from
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// Adds, changes and removes the bank accounts and the persons of the database; a selected row
	/// fills the fields below its list.
	/// </summary>
	public partial class AccountsPersonsDialog : Form
	{
		private readonly CDatabaseManipulator m_db;

		public AccountsPersonsDialog(CDatabaseManipulator _db)
		{
			m_db = _db;
			// InitializeComponent must run first, since it creates the list views that the columns
			// are added to.
			InitializeComponent();
			m_accounts.Columns.Add("Name", 120);
			m_accounts.Columns.Add("Bank", 100);
			m_accounts.Columns.Add("Number", 120);
			m_accounts.Columns.Add("Owner", 100);
			m_persons.Columns.Add("Name", 140);
			m_persons.Columns.Add("Extra data", 200);
			_refresh();
		}

		private void _refresh()
		{
			m_accounts.Items.Clear();
			// Person names are read again on each refresh so the Owner column shows current names;
			// an owner id with no matching person gives an empty cell.
			Dictionary<uint, string> v_persons = CViewHelpers.names(m_db, false);
			foreach (CDatabaseManipulator.CBankAccount v_acc in m_db.getBankAccounts())
				CViewHelpers.addItem(m_accounts, v_acc, v_acc.m_display_name, v_acc.m_bank_name, v_acc.m_account_number, CViewHelpers.name(v_persons, v_acc.m_person_id));
			m_persons.Items.Clear();
			foreach (CDatabaseManipulator.CPerson v_person in m_db.getPersons())
				CViewHelpers.addItem(m_persons, v_person, v_person.m_display_name, v_person.m_extra_data);
			// The owner box keeps its selected person if that id still exists, otherwise it falls
			// back to the "(none)" entry, whose id is 0.
			CViewHelpers.fillPersons(m_account_owner, m_db, "(none)");
		}

		private CDatabaseManipulator.CBankAccount _account(uint _id)
		{
			// Builds a record from the edit fields; with "(none)" chosen the owner id is 0.
			return new CDatabaseManipulator.CBankAccount { m_account_id = _id, m_display_name = m_account_name.Text, m_bank_name = m_account_bank.Text, m_account_number = m_account_number.Text, m_person_id = CViewHelpers.selectedId(m_account_owner) };
		}

		private CDatabaseManipulator.CPerson _person(uint _id)
		{
			return new CDatabaseManipulator.CPerson { m_person_id = _id, m_display_name = m_person_name.Text, m_extra_data = m_person_extra.Text };
		}

		private void OnAccountSelected(object sender, EventArgs e)
		{
			// With several rows selected only the first fills the fields; a cleared selection
			// leaves the fields as they were.
			CDatabaseManipulator.CBankAccount v_acc = CViewHelpers.selectedTags<CDatabaseManipulator.CBankAccount>(m_accounts).FirstOrDefault();
			if (v_acc == null)
				return;
			m_account_name.Text = v_acc.m_display_name;
			m_account_bank.Text = v_acc.m_bank_name;
			m_account_number.Text = v_acc.m_account_number;
			CViewHelpers.selectId(m_account_owner, v_acc.m_person_id);
		}

		private void OnPersonSelected(object sender, EventArgs e)
		{
			CDatabaseManipulator.CPerson v_person = CViewHelpers.selectedTags<CDatabaseManipulator.CPerson>(m_persons).FirstOrDefault();
			if (v_person == null)
				return;
			m_person_name.Text = v_person.m_display_name;
			m_person_extra.Text = v_person.m_extra_data;
		}

		private void OnAddAccountClick(object sender, EventArgs e)
		{
			m_db.addBankAccount(_account(0));
			_refresh();
		}

		private void OnUpdateAccountClick(object sender, EventArgs e)
		{
			// Every selected account gets the same field values, so with two rows selected both
			// end up with identical name, bank, number and owner.
			CViewHelpers.selectedTags<CDatabaseManipulator.CBankAccount>(m_accounts).ForEach(a => m_db.updateBankAccount(_account(a.m_account_id)));
			_refresh();
		}

		private void OnRemoveAccountClick(object sender, EventArgs e)
		{
			// Removes all selected accounts without asking; with none selected only the refresh
			// runs.
			CViewHelpers.selectedTags<CDatabaseManipulator.CBankAccount>(m_accounts).ForEach(a => m_db.removeBankAccount(a.m_account_id));
			_refresh();
		}

		private void OnAddPersonClick(object sender, EventArgs e)
		{
			m_db.addPerson(_person(0));
			_refresh();
		}

		private void OnUpdatePersonClick(object sender, EventArgs e)
		{
			CViewHelpers.selectedTags<CDatabaseManipulator.CPerson>(m_persons).ForEach(p => m_db.updatePerson(_person(p.m_person_id)));
			_refresh();
		}

		private void OnRemovePersonClick(object sender, EventArgs e)
		{
			CViewHelpers.selectedTags<CDatabaseManipulator.CPerson>(m_persons).ForEach(p => m_db.removePerson(p.m_person_id));
			_refresh();
		}
	}
}
