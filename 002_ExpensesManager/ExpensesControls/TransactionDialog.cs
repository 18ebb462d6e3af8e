/*
 * Edits one transaction in a modal form: header fields, purchases picked from the product tree,
 * and, when opened as scheduled, a repeat pattern and a reminder. The caller sets the properties,
 * shows the form and reads the same properties back; OK stays disabled until a purchase is listed.
 * Purchases are held both in m_purchases and as list rows tagged with the same objects.
 * addPurchase and the remove handler keep these two and the total in step. Period is written and
 * parsed as key=value pairs separated by semicolons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// The transaction editor: date, comment, account, person and purchases; for a scheduled
	/// transaction also its period (a RecurrenceGenerator pattern) and its reminder.
	/// </summary>
	public partial class TransactionDialog : Form
	{
		/// <summary>
		/// Codes for the period string, in the same order as the unit list's days, weeks and
		/// months, so a list index maps straight to a code.
		/// </summary>
		private static readonly string[] s_units = { "D", "W", "M" };
		private readonly CDatabaseManipulator m_db;
		private readonly AppConfiguration m_cfg;
		private readonly List<CDatabaseManipulator.CArticlesForTransaction> m_purchases = new List<CDatabaseManipulator.CArticlesForTransaction>();
		/// <summary>
		/// Built on the first product change, then reused for the life of the dialog.
		/// </summary>
		private MostFrequentProductValuesCalculator m_proposals;

		public TransactionDialog(CDatabaseManipulator _db, AppConfiguration _cfg, bool _scheduled)
		{
			m_db = _db;
			m_cfg = _cfg;
			InitializeComponent();
			m_schedule_group.Visible = _scheduled;
			if (!_scheduled)
				ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - m_ok.Top + m_schedule_group.Top);
			CViewHelpers.fillAccounts(m_account, _db, "(none)");
			CViewHelpers.fillPersons(m_person, _db, "(none)");
			// Units are chosen before Period is set, so the getter has a valid index; the default
			// pattern is monthly, 12 times, from today.
			m_period_unit.SelectedIndex = 2;
			m_reminder_unit.SelectedIndex = 0;
			m_products.DBObject = _db;
			Period = "start=" + DateTime.Today.ToString("yyyy-MM-dd") + ";every=1;unit=M;count=12";
		}

		public DateTime Date
		{
			get { return m_date.Value; }
			set { m_date.Value = value; }
		}

		public string Comment
		{
			get { return m_comment.Text; }
			set { m_comment.Text = value; }
		}

		public uint AccountId
		{
			get { return CViewHelpers.selectedId(m_account); }
			set { CViewHelpers.selectId(m_account, value); }
		}

		public uint PersonId
		{
			get { return CViewHelpers.selectedId(m_person); }
			set { CViewHelpers.selectId(m_person, value); }
		}

		public List<CDatabaseManipulator.CArticlesForTransaction> Purchases
		{
			get { return m_purchases; }
		}

		public string Period
		{
			get
			{
				// Example: every 2 weeks until a date gives start=D;every=2;unit=W;end=E, while
				// with times checked the last part is count=N instead.
				return "start=" + m_period_start.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + ";every=" + _shown(m_period_every)
					+ ";unit=" + s_units[m_period_unit.SelectedIndex]
					+ (m_until.Checked ? ";end=" + m_period_end.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : ";count=" + _shown(m_period_count));
			}
			set
			{
				// An empty string keeps whatever the controls already show.
				if (value.Length == 0)
					return;
				Dictionary<string, string> v_parts = ScheduledListControl.periodParts(value);
				m_period_start.Value = DateTime.ParseExact(v_parts["start"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
				m_period_every.Value = int.Parse(v_parts["every"], CultureInfo.InvariantCulture);
				m_period_unit.SelectedIndex = Array.IndexOf(s_units, v_parts["unit"]);
				m_until.Checked = v_parts.ContainsKey("end");
				m_times.Checked = !m_until.Checked;
				if (m_until.Checked)
					m_period_end.Value = DateTime.ParseExact(v_parts["end"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
				else
					m_period_count.Value = int.Parse(v_parts["count"], CultureInfo.InvariantCulture);
			}
		}

		public Reminder Reminder
		{
			// The unit is cast from the list index, so the ReminderUnit values must follow the
			// list order.
			get { return new Reminder { Value = (uint)_shown(m_reminder_value), Unit = (Reminder.ReminderUnit)m_reminder_unit.SelectedIndex }; }
			set
			{
				m_reminder_value.Value = value.Value;
				m_reminder_unit.SelectedIndex = (int)value.Unit;
			}
		}

		public void addPurchase(CDatabaseManipulator.CArticlesForTransaction _purchase)
		{
			// Add purchases through here so that the list row, m_purchases and the total stay in
			// step.
			m_purchases.Add(_purchase);
			ListViewItem v_item = CViewHelpers.addItem(m_purchase_list, _purchase, _purchase.m_pt.m_name, UIConverters.numberToString(_purchase.m_amount, 3),
				CViewHelpers.money(m_cfg, _purchase.m_price), _purchase.m_comment, CViewHelpers.money(m_cfg, _purchase.m_amount * _purchase.m_price));
			_showTotal();
		}

		/// <summary>
		/// The number a box shows, within its limits: under Mono a number typed over the box's text can
		/// leave its Value as it was (when the box last set the same text itself).
		/// </summary>
		private static decimal _shown(NumericUpDown _box)
		{
			decimal v_value;
			// Example: text 1500 in a box with Maximum 999 gives 999; text that does not parse
			// falls back to Value.
			return decimal.TryParse(_box.Text, out v_value) ? Math.Min(_box.Maximum, Math.Max(_box.Minimum, v_value)) : _box.Value;
		}

		private void _showTotal()
		{
			m_total.Text = "Total: " + CViewHelpers.money(m_cfg, m_purchases.Sum(p => (double)p.m_amount * p.m_price));
			m_ok.Enabled = m_purchases.Count > 0;
		}

		private void OnProductChanged(object sender, EventArgs e)
		{
			// Proposals are filled in only when the configuration asks for prices from statistics.
			if (m_cfg == null || !m_cfg.PriceFromStatistics)
				return;
			if (m_proposals == null)
			{
				m_proposals = new MostFrequentProductValuesCalculator();
				m_proposals.calculate(m_db);
			}
			MostFrequentProductValuesCalculator.DefaultValues v_values = m_proposals.getDefaultValue(m_products.ActiveProduct);
			if (v_values.Found)
			{
				// Clamped because assigning a NumericUpDown a Value above its Maximum throws.
				m_amount.Value = Math.Min(m_amount.Maximum, (decimal)v_values.Amout);
				m_price.Value = Math.Min(m_price.Maximum, (decimal)v_values.Price);
			}
		}

		private void OnAddPurchaseClick(object sender, EventArgs e)
		{
			// An ActiveProduct of 0 means no product is chosen, so nothing is added.
			CDatabaseManipulator.CProductType v_product = m_products.ActiveProduct == 0 ? null : m_db.getProductTypeById(m_products.ActiveProduct);
			if (v_product == null)
				return;
			addPurchase(new CDatabaseManipulator.CArticlesForTransaction { m_pt = v_product, m_amount = (float)_shown(m_amount), m_price = (float)_shown(m_price), m_comment = m_purchase_comment.Text });
			// Only the comment is cleared; amount and price stay for the next purchase.
			m_purchase_comment.Text = "";
		}

		private void OnRemovePurchaseClick(object sender, EventArgs e)
		{
			foreach (ListViewItem v_item in m_purchase_list.SelectedItems)
			{
				// The row tag is the purchase object itself, so it is removed from m_purchases by
				// reference.
				m_purchases.Remove((CDatabaseManipulator.CArticlesForTransaction)v_item.Tag);
				m_purchase_list.Items.Remove(v_item);
			}
			_showTotal();
		}

		private void OnEndChanged(object sender, EventArgs e)
		{
			// Both radio buttons route here, and each enables only its own field, the end date or
			// the count.
			m_period_end.Enabled = m_until.Checked;
			m_period_count.Enabled = m_times.Checked;
		}
	}
}
