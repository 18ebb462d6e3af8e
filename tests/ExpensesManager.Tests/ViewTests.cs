/*
 * Tests the categories view, the transactions list and the scheduler, each shown on its own form
 * with a database made from db.sql. The edit dialogs are filled by the fillProduct and
 * fillTransaction handlers. UiDriver.withDialogs runs these from Application.Idle while the view
 * waits on the modal dialog. After each action the tests read back both the database and the
 * view's lists, checking that the views write through to the database and follow its changes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonClasses;
using ExpensesControls;
using ExpensesControls.Controls.MainControls;
using Xunit;

namespace ExpensesManager.Tests
{
    public class ViewTests
    {
        static void type(Control _box, string _text)
        {
            // Sets the text, then raises the protected OnKeyDown with Enter by reflection, as a
            // user pressing Enter after typing would.
            _box.Text = _text;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        static Action<Form> fillProduct(string _name, string _description)
        {
            return d =>
            {
                UiDriver.find<TextBox>(d, "m_name").Text = _name;
                UiDriver.find<TextBox>(d, "m_description").Text = _description;
                UiDriver.click(d, "m_ok");
            };
        }

        [Fact]
        public void productsViewEditsFindsLinksAndMovesCategories()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            ProductsControl v_view = new ProductsControl();
            Form v_form = UiDriver.show(v_view);
            v_view.DBObject = v_db;
            // A new category is made beneath the active one. With 2 active, Cheese gets the link
            // Food\Cheese and becomes the active category.
            v_view.ActiveProduct = 2;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_add_button"), fillProduct("Cheese", "Yellow"));
            uint v_cheese = v_db.findTypeByLink(new CSplitLink(@"Food\Cheese")).m_id;
            Assert.Equal(v_cheese, v_view.ActiveProduct);
            Assert.Equal(@"Food\Cheese\", UiDriver.find<TextBox>(v_view, "m_link_box").Text);

            // Editing changes the active category: Cheese is renamed Gouda, and its description is
            // updated in the database and in the tree.
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_edit_button"), fillProduct("Gouda", "Dutch"));
            Assert.Equal("Dutch", v_db.getProductTypeById(v_cheese).m_description);
            Assert.Contains("Gouda", UiDriver.find<TreeView>(v_view, "m_tree").SelectedNode.Text);

            v_view.ActiveProduct = 1;
            // The search starts from category 1, and "oud", a part of Gouda's name, must select
            // Gouda.
            UiDriver.find<TextBox>(v_view, "m_find_box").Text = "oud";
            UiDriver.click(v_view, "m_find_button");
            Assert.Equal(v_cheese, v_view.ActiveProduct);
            // Typing a link and pressing Enter must make the category at that link active, which
            // is 8 for Transport\Fuel in db.sql.
            type(UiDriver.find<TextBox>(v_view, "m_link_box"), @"Transport\Fuel");
            Assert.Equal(8u, v_view.ActiveProduct);

            // Category 2 cannot move beneath Gouda, which was created under it. Gouda can move
            // beneath 5, and its link becomes Home\Gouda\.
            Assert.False(v_view.moveProduct(2, v_cheese));
            Assert.True(v_view.moveProduct(v_cheese, 5));
            Assert.Equal(@"Home\Gouda\", v_db.getLinkFromProductID(v_cheese));

            // After the Yes answer, removing 5 also removes Gouda beneath it, and the active
            // category falls back to 1.
            v_view.ActiveProduct = 5;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_remove_button"), UiDriver.yes);
            Assert.Null(v_db.getProductTypeById(v_cheese));
            Assert.Equal(1u, v_view.ActiveProduct);
            v_view.DatabaseReadonly = true;
            Assert.False(UiDriver.find<Button>(v_view, "m_add_button").Enabled);
            v_form.Close();
        }

        /// <summary>
        /// Each tuple is category, amount and price. A zero amount or price keeps the value the
        /// dialog proposed.
        /// </summary>
        static Action<Form> fillTransaction(string _comment, params Tuple<uint, decimal, decimal>[] _purchases)
        {
            return d =>
            {
                UiDriver.find<TextBox>(d, "m_comment").Text = _comment;
                foreach (Tuple<uint, decimal, decimal> v_purchase in _purchases)
                {
                    UiDriver.find<ProductsControl>(d, "m_products").ActiveProduct = v_purchase.Item1;
                    if (v_purchase.Item2 > 0)
                        UiDriver.find<NumericUpDown>(d, "m_amount").Value = v_purchase.Item2;
                    if (v_purchase.Item3 > 0)
                        UiDriver.find<NumericUpDown>(d, "m_price").Value = v_purchase.Item3;
                    UiDriver.click(d, "m_add_purchase");
                }
                Button v_ok = UiDriver.find<Button>(d, "m_ok");
                // OK must end above the bottom of the dialog's client area, and every other
                // visible control except OK, Cancel and the total must end above OK's top.
                Assert.True(v_ok.Bottom < d.ClientSize.Height && d.Controls.Cast<Control>().All(c => !c.Visible || c.Bottom < v_ok.Top || new[] { "m_ok", "m_cancel", "m_total" }.Contains(c.Name)), "OK and Cancel at the bottom");
                UiDriver.click(d, "m_ok");
            };
        }

        public static TransactionsListControl transactionsView(CDatabaseManipulator _db, AppConfiguration _cfg)
        {
            // The configuration is set before the view is shown and the database after.
            // refreshList then fills the list; the scheduler test reuses this helper.
            TransactionsListControl v_view = new TransactionsListControl { Configuration = _cfg };
            UiDriver.show(v_view);
            v_view.DBObject = _db;
            v_view.GUICfg = new CAppCommonGUIElements();
            v_view.refreshList();
            return v_view;
        }

        [Fact]
        public void transactionsViewAddsEditsAndRemovesTransactions()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            // The transaction dated 40 days back is not listed at first. Once the database moves
            // it to 3 days ago, the list must show it without another refreshList.
            uint v_old = v_db.addTransaction(DateTime.Today.AddDays(-40), "old", 0, 0, false, false, false);
            v_db.addPurchase(v_old, 3, 2.5f, 2, "", true);
            AppConfiguration v_cfg = new AppConfiguration { DefaultCurrencyIso = "EUR" };
            TransactionsListControl v_view = transactionsView(v_db, v_cfg);
            ListView v_list = UiDriver.find<ListView>(v_view, "m_list");
            Assert.Empty(v_list.Items);
            v_db.modifyTransactionInfo(v_old, "old", DateTime.Today.AddDays(-3), 0, 0, false, true);
            Assert.Single(v_list.Items);

            decimal v_proposed = 0;
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_add"), d =>
            {
                // Choosing category 3 must propose 2.5, the price of the earlier purchase of that
                // category.
                UiDriver.find<ProductsControl>(d, "m_products").ActiveProduct = 3;
                v_proposed = UiDriver.find<NumericUpDown>(d, "m_price").Value;
                // The expected sum of 8.6 is 3 × 1.2 = 3.6 for category 4 plus 5.0 for category 3
                // at the amount and price the dialog proposed.
                fillTransaction("Shop", Tuple.Create(3u, 0m, 0m), Tuple.Create(4u, 3m, 1.2m))(d);
            });
            Assert.Equal(2.5m, v_proposed);
            CDatabaseManipulator.CTransaction v_shop = v_db.getTransactionsFromTime(DateTime.Today, DateTime.Today).Single();
            Assert.Equal(8.6f, v_shop.m_sum, 3);
            Assert.Equal(2, v_list.Items.Count);
            ListViewItem v_item = v_list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "Shop");
            // The sum column must carry the € symbol of the EUR configuration.
            Assert.Contains("€", v_item.SubItems[4].Text);

            UiDriver.select(v_list, i => i == v_item);
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_edit"), d =>
            {
                ListView v_purchases = UiDriver.find<ListView>(d, "m_purchase_list");
                // Removing the Bread purchase and saving with a new comment must leave Milk as the
                // only article.
                UiDriver.select(v_purchases, i => i.Text == "Bread");
                UiDriver.click(d, "m_remove_purchase");
                fillTransaction("Dairy")(d);
            });
            Assert.Equal("Dairy", v_db.getTransactionInfoByID(v_shop.m_id).m_comment);
            Assert.Equal(new[] { "Milk" }, v_db.getArticlesFromTransaction(v_shop.m_id).Select(a => a.m_pt.m_name));

            UiDriver.select(v_list, i => i.SubItems[1].Text == "Dairy");
            // After the Yes answer the transaction is gone, and only the older one remains listed.
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_remove"), UiDriver.yes);
            Assert.Null(v_db.getTransactionInfoByID(v_shop.m_id));
            Assert.Single(v_list.Items);
        }

        [Fact]
        public void schedulerAddsScheduledTransactionsAndHandlesPendingOnes()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            TransactionsListControl v_transactions = transactionsView(v_db, new AppConfiguration());
            // TransactionManipulator links the scheduler to a transactions view that starts empty.
            ScheduledListControl v_view = new ScheduledListControl { TransactionManipulator = v_transactions };
            UiDriver.show(v_view);
            v_view.DatabaseManipulator = v_db;
            // Each schedule starts a month ago, repeats monthly three times and holds one purchase
            // of 1 × 90.
            Func<string, Action<Form>> v_schedule = _comment => d =>
            {
                UiDriver.find<DateTimePicker>(d, "m_period_start").Value = DateTime.Today.AddMonths(-1);
                UiDriver.find<RadioButton>(d, "m_times").Checked = true;
                UiDriver.find<NumericUpDown>(d, "m_period_count").Value = 3;
                fillTransaction(_comment, Tuple.Create(6u, 1m, 90m))(d);
            };
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_add"), v_schedule("Rent"));
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_add"), v_schedule("Power"));
            ListView v_scheduled = UiDriver.find<ListView>(v_view, "m_scheduled"), v_pending = UiDriver.find<ListView>(v_view, "m_pending");
            Assert.Equal(2, v_scheduled.Items.Count);
            // A schedule is described as its period, start date and count of times.
            Assert.Equal("every 1 months from " + DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd") + ", 3 times", v_scheduled.Items[0].SubItems[1].Text);
            // Four are pending: each schedule's occurrences from a month ago and from today are
            // due, and its third, next month, is not.
            Assert.Equal(4, v_view.PendingCount);
            // Scheduling adds no ordinary transaction to the list.
            Assert.Empty(UiDriver.find<ListView>(v_transactions, "m_list").Items);

            // Rent from a month ago is accepted. select marks both Power entries, so cancel drops
            // both, leaving only today's Rent: PendingCount 1.
            UiDriver.select(v_pending, i => i.SubItems[1].Text == "Rent" && i.Text == DateTime.Today.AddMonths(-1).ToShortDateString());
            UiDriver.click(v_view, "m_accept");
            UiDriver.select(v_pending, i => i.SubItems[1].Text == "Power");
            UiDriver.click(v_view, "m_cancel");
            Assert.Equal(1, v_view.PendingCount);
            // The accepted occurrence becomes the only transaction, dated a month ago with the sum
            // 1 × 90 = 90.
            CDatabaseManipulator.CTransaction v_copy = v_db.getTransactionsFromTime(DateTime.MinValue, DateTime.Today).Single();
            Assert.Equal(DateTime.Today.AddMonths(-1), v_copy.m_time);
            Assert.Equal(90f, v_copy.m_sum);

            UiDriver.select(v_scheduled, i => i.Text == "Power");
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_edit"), d =>
            {
                // The reminder value 2 must be stored with the string representation D2.
                UiDriver.find<NumericUpDown>(d, "m_reminder_value").Text = "2";
                UiDriver.click(d, "m_ok");
            });
            Assert.Equal("D2", v_db.getAllScheduledTransactions().Single(s => s.Description == "Power").Reminder.StringRepresentation);
            UiDriver.select(v_scheduled, i => i.Text == "Power");
            // Removing Power after the Yes answer leaves only Rent scheduled.
            UiDriver.withDialogs(() => UiDriver.click(v_view, "m_remove"), UiDriver.yes);
            Assert.Single(v_db.getAllScheduledTransactions());
        }
    }
}
