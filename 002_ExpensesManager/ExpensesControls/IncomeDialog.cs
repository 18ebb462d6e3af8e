/*
 * Edits one income record. The constructor copies the fields of the given income into the
 * controls, and the Income getter copies the control values back into that same object and returns
 * it.
 */
using System;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// Date, value, account, person, description and the transparent flag of an income.
	/// </summary>
	public partial class IncomeDialog : Form
	{
		private readonly CDatabaseManipulator.CIncome m_income;

		public IncomeDialog(CDatabaseManipulator _db, CDatabaseManipulator.CIncome _income)
		{
			InitializeComponent();
			m_income = _income;
			// The combo boxes are filled before selectId runs, so that there are items for it to
			// select.
			CViewHelpers.fillAccounts(m_account, _db, "(none)");
			CViewHelpers.fillPersons(m_person, _db, "(none)");
			m_date.Value = _income.m_date;
			// NumericUpDown throws when the value is outside its range, which the designer sets to
			// 0 to 100000000 with two decimals.
			m_value.Value = (decimal)_income.m_value;
			CViewHelpers.selectId(m_account, _income.m_account_id);
			CViewHelpers.selectId(m_person, _income.m_person_id);
			m_description.Text = _income.m_description;
			m_transparent.Checked = _income.m_transparent;
		}

		public CDatabaseManipulator.CIncome Income
		{
			get
			{
				// No copy is made: reading this property overwrites the object passed to the
				// constructor.
				m_income.m_date = m_date.Value;
				m_income.m_value = (double)m_value.Value;
				m_income.m_account_id = CViewHelpers.selectedId(m_account);
				m_income.m_person_id = CViewHelpers.selectedId(m_person);
				m_income.m_description = m_description.Text;
				m_income.m_transparent = m_transparent.Checked;
				return m_income;
			}
		}
	}
}
