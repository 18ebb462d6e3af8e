/*
 * Drives four WinForms views through UiDriver against a database from TestDatabase.connect: each
 * test shows a control before handing it the database, clicks its buttons by name and checks both
 * the rows the database returns and the cells of the view's lists. In UiDriver.withDialogs the
 * first action clicks the button that opens a dialog and the second works on that dialog;
 * UiDriver.yes in that place answers a confirmation. All tests share the date s_day.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;
using ExpensesControls;
using Xunit;

namespace ExpensesManager.Tests
{
    public class AccountingViewTests
    {
        /// <summary>
        /// Midnight two days before the run, fixed for the whole run, so a date typed into a picker
        /// compares exactly with the stored m_date, and the statistics income dated one day earlier
        /// falls before the purchases.
        /// </summary>
        static readonly DateTime s_day = DateTime.Today.AddDays(-2);

        /// <summary>
        /// Single throws when no entry or more than one entry has this text, so a missing or
        /// duplicated name fails the test here rather than at a later assert.
        /// </summary>
        static void choose(ComboBox _combo, string _text)
        {
            _combo.SelectedItem = _combo.Items.Cast<object>().Single(i => i.ToString() == _text);
        }

        [Fact]
        public void accountsAndPersonsDialogKeepsThem()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            ManageIncomesControl v_view = new ManageIncomesControl();
            UiDriver.show(v_view);
            v_view.DBObject = v_db;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_accounts"), d =>
            {
                UiDriver.find<TextBox>(d, "m_person_name").Text = "Ann";
                UiDriver.click(d, "m_add_person");
                UiDriver.find<TextBox>(d, "m_person_name").Text = "Bob";
                UiDriver.click(d, "m_add_person");
                // Update and remove act on the selected row, so Bob, Bank and Ann are each
                // selected before their button is clicked.
                UiDriver.select(UiDriver.find<ListView>(d, "m_persons"), i => i.Text == "Bob");
                UiDriver.find<TextBox>(d, "m_person_extra").Text = "brother";
                UiDriver.click(d, "m_update_person");
                UiDriver.find<TextBox>(d, "m_account_name").Text = "Cash";
                choose(UiDriver.find<ComboBox>(d, "m_account_owner"), "Ann");
                UiDriver.click(d, "m_add_account");
                UiDriver.find<TextBox>(d, "m_account_name").Text = "Bank";
                UiDriver.click(d, "m_add_account");
                UiDriver.select(UiDriver.find<ListView>(d, "m_accounts"), i => i.Text == "Bank");
                UiDriver.click(d, "m_remove_account");
                // Ann still owns Cash when she is removed; the asserts expect Cash to survive with
                // m_person_id reset to 0, and only Bob, with his extra data, to remain.
                UiDriver.select(UiDriver.find<ListView>(d, "m_persons"), i => i.Text == "Ann");
                UiDriver.click(d, "m_remove_person");
                UiDriver.click(d, "m_close");
            });
            Assert.Equal("brother", v_db.getPersons().Single().m_extra_data);
            CDatabaseManipulator.CBankAccount v_cash = v_db.getBankAccounts().Single();
            Assert.Equal("Cash", v_cash.m_display_name);
            Assert.Equal(0u, v_cash.m_person_id);
        }

        [Fact]
        public void incomesViewAddsEditsAndRemovesIncomes()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_cash = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash" });
            // With PLN as the configured currency, the money cell of m_list is expected to carry
            // the złoty sign.
            ManageIncomesControl v_view = new ManageIncomesControl { Configuration = new AppConfiguration { DefaultCurrencyIso = "PLN" } };
            UiDriver.show(v_view);
            v_view.GUICfg = new CAppCommonGUIElements();
            v_view.DBObject = v_db;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_add"), d =>
            {
                UiDriver.find<DateTimePicker>(d, "m_date").Value = s_day;
                UiDriver.find<NumericUpDown>(d, "m_value").Value = 1200;
                choose(UiDriver.find<ComboBox>(d, "m_account"), "Cash");
                UiDriver.find<TextBox>(d, "m_description").Text = "Salary";
                UiDriver.click(d, "m_ok");
            });
            CDatabaseManipulator.CIncome v_income = v_db.getIncomes().Single();
            Assert.Equal(v_cash, v_income.m_account_id);
            Assert.Equal(s_day, v_income.m_date);
            // Cells the asserts rely on: SubItems[1] is money, [2] the account name, [5] the
            // transparent flag shown as yes.
            ListView v_list = UiDriver.find<ListView>(v_view, "m_list");
            Assert.Contains("zł", v_list.Items[0].SubItems[1].Text);
            Assert.Equal("Cash", v_list.Items[0].SubItems[2].Text);

            // Row 0 is selected before edit and before remove because both buttons work on the
            // selection; after the edit the same row already shows yes, so the view refreshes its
            // list without the test reloading it.
            v_list.Items[0].Selected = true;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_edit"), d =>
            {
                UiDriver.find<CheckBox>(d, "m_transparent").Checked = true;
                UiDriver.click(d, "m_ok");
            });
            Assert.True(v_db.findIncome(v_income.m_income_id).m_transparent);
            Assert.Equal("yes", v_list.Items[0].SubItems[5].Text);

            v_list.Items[0].Selected = true;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_remove"), UiDriver.yes);
            Assert.Empty(v_db.getIncomes());
            Assert.Empty(v_list.Items);
        }

        [Fact]
        public void transfersViewAddsEditsAndRemovesTransfers()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash" });
            uint v_bank = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Bank" });
            ManageTransfersControl v_view = new ManageTransfersControl();
            UiDriver.show(v_view);
            v_view.GUICfg = new CAppCommonGUIElements();
            v_view.DBObject = v_db;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_add"), d =>
            {
                // With Bank as both source and target, OK must stay disabled; only after the
                // target becomes Cash is the transfer stored, going from Bank.
                choose(UiDriver.find<ComboBox>(d, "m_from"), "Bank");
                choose(UiDriver.find<ComboBox>(d, "m_to"), "Bank");
                Assert.False(UiDriver.find<Button>(d, "m_ok").Enabled);
                choose(UiDriver.find<ComboBox>(d, "m_to"), "Cash");
                UiDriver.find<NumericUpDown>(d, "m_money").Value = 300;
                UiDriver.find<TextBox>(d, "m_description").Text = "ATM";
                UiDriver.click(d, "m_ok");
            });
            CDatabaseManipulator.CTransfer v_transfer = v_db.getTransfers().Single();
            Assert.Equal(v_bank, v_transfer.AccountFrom);
            Assert.Equal("ATM", v_transfer.Description);
            ListView v_list = UiDriver.find<ListView>(v_view, "m_list");
            v_list.Items[0].Selected = true;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_edit"), d =>
            {
                UiDriver.find<NumericUpDown>(d, "m_money").Value = 350;
                UiDriver.click(d, "m_ok");
            });
            Assert.Equal(350, v_db.getTransfers().Single().Money);
            v_list.Items[0].Selected = true;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_remove"), UiDriver.yes);
            Assert.Empty(v_db.getTransfers());
        }

        [Fact]
        public void statisticsShowSpendingOfChildrenAndBalance()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_cash = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash" });
            uint v_tr = v_db.addTransaction(s_day, "", v_cash, 0, false, false, false);
            // The third and fourth arguments are price and count, as the expected sums show: Bread
            // 2 × 5 = $10.00, Milk 1 × 3 = $3.00, and a purchase of 50 × 1 in Transport.
            v_db.addPurchase(v_tr, 3, 2, 5, "", false);
            v_db.addPurchase(v_tr, 4, 1, 3, "", false);
            v_db.addPurchase(v_tr, 8, 50, 1, "", false);
            v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = s_day.AddDays(-1), m_value = 100, m_account_id = v_cash, m_description = "" });
            StatisticsControl v_view = new StatisticsControl { Configuration = new AppConfiguration { DefaultCurrencyIso = "USD" } };
            v_view.initStatisticsControl();
            UiDriver.show(v_view);
            v_view.GUICfg = new CAppCommonGUIElements();
            v_view.Database = v_db;
            ListView v_categories = UiDriver.find<ListView>(v_view, "m_categories");
            // Top-level categories come in falling order of spending: Transport $50.00, Food
            // $10.00 + $3.00 = $13.00, and Home, without purchases, still listed at $0.00; the
            // total is $63.00.
            Assert.Equal(new[] { "Transport $50.00", "Food $13.00", "Home $0.00" }, v_categories.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
            Assert.Equal("Total: $63.00", UiDriver.find<Label>(v_view, "m_total").Text);
            UiDriver.select(v_categories, i => i.Text == "Food");
            // Each category row keeps its id as a uint in Tag; opening Food replaces the rows with
            // its items, and m_up brings back the three top rows.
            v_view.openCategory(v_categories.SelectedItems.Cast<ListViewItem>().Select(i => (uint)i.Tag).Single());
            Assert.Equal(new[] { "Bread $10.00", "Milk $3.00" }, v_categories.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
            UiDriver.click(v_view, "m_up");
            Assert.Equal(3, v_categories.Items.Count);

            ListView v_balance = UiDriver.find<ListView>(v_view, "m_balance");
            // Balance after each step: $0.00 at the start, $100.00 after the income dated the day
            // before s_day, and $37.00 after the $63.00 spent on s_day.
            Assert.Equal(new[] { "$0.00", "$100.00", "$37.00" }, v_balance.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            // Choosing every account and every person must keep the total at $63.00.
            choose(UiDriver.find<ComboBox>(v_view, "m_account"), "(all)");
            choose(UiDriver.find<ComboBox>(v_view, "m_person"), "(all)");
            Assert.Equal("Total: $63.00", UiDriver.find<Label>(v_view, "m_total").Text);
        }

        [Fact]
        public void reportsAreWrittenToFiles()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_tr = v_db.addTransaction(s_day, "Shop", 0, 0, false, false, false);
            v_db.addPurchase(v_tr, 3, 2, 5, "", false);
            // The folder it returns is not used here, unlike in CommonTests, where it becomes
            // TemplateDir.
            TestDatabase.templates();
            CReportControl v_view = new CReportControl { Configuration = new AppConfiguration { DefaultCurrencyIso = "USD" } };
            UiDriver.show(v_view);
            v_view.GUICfg = new CAppCommonGUIElements();
            v_view.Database = v_db;
            string v_file = Path.GetTempFileName();
            v_view.saveReport(v_file);
            string v_html = File.ReadAllText(v_file);
            Assert.Contains("<th colspan=\"3\">Shop</th>", v_html);
            Assert.Contains("$10.00", v_html);
            Assert.Equal(100, UiDriver.find<ProgressBar>(v_view, "m_progress").Value);
            // Index 1 picks the second scheme, which lists per item: the single Bread purchase
            // gives count 5, price $2.00, 1 purchase and $10.00.
            UiDriver.find<ComboBox>(v_view, "m_scheme").SelectedIndex = 1;
            v_view.saveReport(v_file);
            Assert.Contains("<td>Bread</td><td>5</td><td>$2.00</td><td>1</td><td>$10.00</td>", File.ReadAllText(v_file));
        }
    }
}
