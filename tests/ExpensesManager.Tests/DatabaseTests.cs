/*
 * Exercises CDatabaseManipulator directly on databases opened through TestDatabase: connecting and
 * refusing files it cannot convert, editing the category tree, storing transactions with
 * purchases, incomes, transfers, accounts and persons, and the balance and category reports. Each
 * test builds its own data on top of the categories of the default database, so ids such as 2, 3,
 * 4, 5, 7 and 8 refer to those categories and their places in the tree. Sums in the asserts come
 * from price times amount of each purchase.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CommonClasses;
using Mono.Data.Sqlite;
using Xunit;

namespace ExpensesManager.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Base day for the data here; several queries pass it as both start and end, so a one-day
        /// range still covers times later that day.
        /// </summary>
        static readonly DateTime s_day = new DateTime(2026, 3, 10);

        [Fact]
        public void connectsToTheDefaultDatabase()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            Assert.True(v_db.isConnected());
            Assert.Equal(new Version("1.0.0.3"), v_db.getDBVersion());
            // The root category of the default database has id 1.
            Assert.Equal(1u, v_db.getRoot().m_id);
            v_db.close();
            Assert.False(v_db.isConnected());
        }

        [Fact]
        public void refusesADatabaseItCannotConvert()
        {
            string v_path = TestDatabase.create();
            // Connects once to write a version the converter has no path from, then closes before
            // reconnecting.
            CDatabaseManipulator v_db = new CDatabaseManipulator(v_path, null);
            v_db.Connect(true);
            v_db.setDBConfigProperty("Version", "0.7.0.0", null);
            v_db.close();
            v_db.setConnectionSource(v_path);
            // closingMessageBoxes runs Connect and returns the text of the message boxes it
            // raised, so failures are checked through their messages.
            string v_message = TestDatabase.closingMessageBoxes(v_db.Connect);
            Assert.Contains("Could not convert the database successfully from 0.7.0.0 to 1.0.0.3", v_message);
            Assert.False(v_db.isConnected());
            // A file that does not exist gives the plain connection error and leaves the
            // manipulator disconnected.
            v_db.setConnectionSource(v_path + ".missing");
            Assert.Contains("Unable to connect to database.", TestDatabase.closingMessageBoxes(v_db.Connect));
            Assert.False(v_db.isConnected());

            // The second of four steps fails: the first one is undone.
            v_path = TestDatabase.create("db_0_8.sql");
            // A raw SQLite connection adds a Transfers table ahead of the conversion; the using
            // block closes it before Connect opens the file.
            using (SqliteConnection v_conn = new SqliteConnection("Data Source=" + v_path))
            {
                v_conn.Open();
                new SqliteCommand("CREATE TABLE Transfers (Transfer_Id INTEGER)", v_conn).ExecuteNonQuery();
            }
            v_db.setConnectionSource(v_path);
            Assert.Contains("from 0.8.0.0 to 1.0.0.3", TestDatabase.closingMessageBoxes(v_db.Connect));
            // The static getDBVersion reads the file directly, showing the stored version is still
            // 0.8.0.0.
            Assert.Equal(new Version("0.8.0.0"), CDatabaseManipulator.getDBVersion(v_path));
        }

        [Fact]
        public void editsCategories()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            int v_events = 0;
            v_db.EventListOfArticlesHasChanged += () => v_events++;
            // Adding a group raises EventListOfArticlesHasChanged once.
            uint v_cheese = v_db.addGroup("Cheese", "Yellow", 2, 0);
            Assert.Equal(1, v_events);
            Assert.Equal(2u, v_db.getProductParentId(v_cheese));
            // The new child comes last under Food, after Bread and Milk, which matches its order
            // 3.
            Assert.Equal(new[] { "Bread", "Milk", "Cheese" }, v_db.getProductsTree().findNode(2).m_child.Select(n => n.m_current.m_name));
            Assert.Contains(v_db.getProductList(), p => p.m_id == v_cheese);
            Assert.Equal(3, v_db.getProductOrder()[(int)v_cheese]);

            string v_png = Path.GetTempFileName();
            // A 4 by 3 PNG in a temporary file; its width read back through getImage shows the
            // stored picture.
            using (Bitmap v_bmp = new Bitmap(4, 3))
                v_bmp.Save(v_png, ImageFormat.Png);
            uint v_picture = v_db.addImage(v_png);
            v_db.modifyGroup(v_cheese, "Gouda", "Dutch", v_picture);
            CDatabaseManipulator.CProductType v_type = v_db.getProductTypeById(v_cheese);
            Assert.Equal("Gouda", v_type.m_name);
            Assert.Equal("Dutch", v_type.m_description);
            Assert.Equal((int)v_picture, v_type.m_picture_id);
            Assert.Equal(4, v_db.getImage(v_picture).Width);
            // Only en-US returns the name; pl-PL gives an empty string.
            Assert.Equal("Gouda", v_db.getLocalizedCategoryName(v_cheese, "en-US"));
            Assert.Equal("", v_db.getLocalizedCategoryName(v_cheese, "pl-PL"));

            // Links built from ids end with a backslash, while findTypeByLink takes the path
            // without it and returns null for a name that is not there.
            Assert.Equal(@"Food\Gouda\", v_db.getLinkFromProductID(v_cheese));
            Assert.Equal(v_cheese, v_db.findTypeByLink(new CSplitLink(@"Food\Gouda")).m_id);
            Assert.Null(v_db.findTypeByLink(new CSplitLink(@"Food\Edam")));

            // Moving the group under category 5 changes its link to Home and gives it order 2
            // under the new parent.
            v_db.modifyTree(5, v_cheese);
            Assert.Equal(@"Home\Gouda\", v_db.getLinkFromProductID(v_cheese));
            Assert.Equal(2, v_db.getProductOrder()[(int)v_cheese]);

            Dictionary<int, int> v_order = v_db.getProductOrder();
            // setProductOrder stores the whole map; the changed value for category 2 reads back
            // unchanged.
            v_order[2] = 9;
            v_db.setProductOrder(v_order);
            Assert.Equal(9, v_db.getProductOrder()[2]);

            // Merging 7 into 5 deletes 7 and moves its child 8 under 5.
            v_db.mergeProductCategories(5, 7);
            Assert.Null(v_db.getProductTypeById(7));
            Assert.Equal(5u, v_db.getProductParentId(8));

            // Removing 5 takes its whole subtree with it, including 8 and the moved group; only 2,
            // 3 and 4 remain in the product list.
            v_db.removeArticlesTree(5);
            Assert.Null(v_db.getProductTypeById(5));
            Assert.Null(v_db.getProductTypeById(8));
            Assert.Null(v_db.getProductTypeById(v_cheese));
            Assert.Equal(new uint[] { 2, 3, 4 }, v_db.getProductList().Select(p => p.m_id));
        }

        [Fact]
        public void productTreeFindsAndRemovesNodes()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            // The tree is read once; findProduct and remove work on this object.
            CDatabaseManipulator.CProductTreeNode v_root = v_db.getProductsTree();
            Assert.Equal("Milk", v_root.findProduct(4).m_name);
            // findProduct also matches the root itself.
            Assert.Equal("Products", v_root.findProduct(1).m_name);
            Assert.Null(v_root.findProduct(99));
            // Removing node 4 leaves its sibling 3 in place.
            v_root.remove(4);
            Assert.Null(v_root.findNode(4));
            Assert.NotNull(v_root.findNode(3));
        }

        [Fact]
        public void storesTransactionsWithPurchases()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_person = v_db.addPerson(new CDatabaseManipulator.CPerson { m_display_name = "Ann" });
            uint v_account = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash" });
            uint v_tr = v_db.addTransaction(s_day.AddHours(9), "Shop", v_account, v_person, false, false, true);
            // 2.5 * 2 + 1.25 * 4 = 5 + 5 = 10, the sum checked below.
            v_db.addPurchase(v_tr, 3, 2.5f, 2, "white", false);
            v_db.addPurchase(v_tr, 4, 1.25f, 4, "", true);

            CDatabaseManipulator.CTransactionInfo v_info = v_db.getTransactionInfoByID(v_tr);
            Assert.Equal("Shop", v_info.m_comment);
            Assert.Equal(s_day.AddHours(9), v_info.m_time);
            Assert.Equal(v_account, v_info.m_bank_account_id);
            Assert.Equal(v_person, v_info.m_person_id);
            List<CDatabaseManipulator.CArticlesForTransaction> v_articles = v_db.getArticlesFromTransaction(v_tr);
            // Articles come back in the order they were added.
            Assert.Equal(new[] { "Bread", "Milk" }, v_articles.Select(a => a.m_pt.m_name));
            Assert.Equal("white", v_articles[0].m_comment);
            Assert.Equal(2.5f, v_articles[0].m_price);
            Assert.Equal(2f, v_articles[0].m_amount);

            // The transaction is at 9:00, yet it is found with s_day as both ends of the range.
            CDatabaseManipulator.CTransaction v_listed = v_db.getTransactionsFromTime(s_day, s_day).Single();
            Assert.Equal(10f, v_listed.m_sum);
            Assert.Equal(10.0, v_db.calculateCostTransactions(s_day, s_day));
            Assert.Equal(0.0, v_db.calculateCostTransactions(s_day.AddDays(1), s_day.AddDays(2)));
            Assert.Equal(1, v_db.getNumberTransactions());
            // Products 3 and 4 sit under category 2: with true a subcategory purchase matches,
            // with false only purchases of category 2 itself would, and product 6 was not bought.
            Assert.Single(v_db.getTransactionsFromTimeForProduct(s_day, s_day, 2, true));
            Assert.Empty(v_db.getTransactionsFromTimeForProduct(s_day, s_day, 2, false));
            Assert.Empty(v_db.getTransactionsFromTimeForProduct(s_day, s_day, 6, true));

            // Account 0 clears the bank account, as the next read confirms.
            v_db.modifyTransactionInfo(v_tr, "Market", s_day.AddDays(1), 0, v_person, false, true);
            v_info = v_db.getTransactionInfoByID(v_tr);
            Assert.Equal("Market", v_info.m_comment);
            Assert.Equal(0u, v_info.m_bank_account_id);
            v_db.removePurchasesFromTransaction(v_tr, true);
            Assert.Empty(v_db.getArticlesFromTransaction(v_tr));
            // A purchase is added again so that removeTransaction is shown to take the purchases
            // along with the transaction.
            v_db.addPurchase(v_tr, 3, 1, 1, "", true);
            v_db.removeTransaction(v_tr, true);
            Assert.Null(v_db.getTransactionInfoByID(v_tr));
            Assert.Empty(v_db.getArticlesFromTransaction(v_tr));
            Assert.Equal(0, v_db.getNumberTransactions());
        }

        [Fact]
        public void keepsIncomesTransfersAccountsAndPersons()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_ann = v_db.addPerson(new CDatabaseManipulator.CPerson { m_display_name = "Ann", m_extra_data = "x" });
            // updatePerson overwrites the row with this id, replacing the name.
            v_db.updatePerson(new CDatabaseManipulator.CPerson { m_person_id = v_ann, m_display_name = "Anna" });
            Assert.Equal("Anna", v_db.findPerson(v_ann).m_display_name);
            uint v_cash = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash", m_person_id = v_ann });
            uint v_bank = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Bank", m_bank_name = "B1", m_account_number = "123" });
            v_db.updateBankAccount(new CDatabaseManipulator.CBankAccount { m_account_id = v_bank, m_display_name = "Savings", m_bank_name = "B2" });
            Assert.Equal("Savings", v_db.findBankAccount(v_bank).m_display_name);
            Assert.Equal(v_ann, v_db.findBankAccount(v_cash).m_person_id);

            // Stored at 05:00, yet findIncome returns the date without the time.
            uint v_salary = v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = s_day.AddHours(5), m_value = 1000.5, m_account_id = v_bank, m_person_id = v_ann, m_description = "Salary" });
            v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = s_day, m_value = 50, m_transparent = true, m_description = "Back" });
            CDatabaseManipulator.CIncome v_found = v_db.findIncome(v_salary);
            Assert.Equal(s_day, v_found.m_date);
            Assert.Equal(1000.5, v_found.m_value);
            Assert.Equal(v_bank, v_found.m_account_id);
            // Only the salary counts: the transparent 50 on the same day is left out of the range
            // sum.
            Assert.Equal(1000.5, v_db.calculateIncomeFromTimeRange(s_day, s_day));
            // true counts transparent incomes too, giving 2 against 1.
            Assert.Equal(2, v_db.calculateNumerIncomes(true));
            Assert.Equal(1, v_db.calculateNumerIncomes(false));
            v_found.m_value = 900;
            v_db.updateIncome(v_found);
            Assert.Equal(900, v_db.findIncome(v_salary).m_value);

            uint v_transfer = v_db.addTransfer(new CDatabaseManipulator.CTransfer { AccountFrom = v_bank, AccountTo = v_cash, Money = 200, Date = s_day, Description = "ATM" });
            CDatabaseManipulator.CTransfer v_read = v_db.getTransfers().Single();
            Assert.Equal(v_transfer, v_read.TransferId);
            Assert.Equal(v_cash, v_read.AccountTo);
            v_read.Money = 250;
            v_db.updateTransfer(v_read);
            Assert.Equal(250, v_db.getTransfers().Single().Money);
            // Sets every transfer description to NULL through an OleDbCommand created by
            // reflection from the assembly of OdbObject's type and run on OdbObject; getTransfers
            // then maps the NULL to an empty string.
            object v_clear = Activator.CreateInstance(v_db.OdbObject.GetType().Assembly.GetType("System.Data.OleDb.OleDbCommand"), "UPDATE Transfers SET description = NULL", v_db.OdbObject);
            v_clear.GetType().GetMethod("ExecuteNonQuery").Invoke(v_clear, null);
            Assert.Equal("", v_db.getTransfers().Single().Description);
            v_db.removeTransfer(v_transfer);
            Assert.Empty(v_db.getTransfers());

            v_db.removeIncome(v_salary);
            Assert.Null(v_db.findIncome(v_salary));
            v_db.removeBankAccount(v_cash);
            Assert.Null(v_db.findBankAccount(v_cash));
            v_db.removePerson(v_ann);
            Assert.Empty(v_db.getPersons());
        }

        [Fact]
        public void calculatesAccountBalanceOverTime()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_a = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "A" });
            uint v_b = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "B" });
            v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = s_day, m_value = 100, m_account_id = v_a, m_description = "" });
            uint v_tr = v_db.addTransaction(s_day.AddDays(1), "", v_a, 0, false, false, false);
            v_db.addPurchase(v_tr, 3, 10, 3, "", false);
            v_db.addTransfer(new CDatabaseManipulator.CTransfer { AccountFrom = v_a, AccountTo = v_b, Money = 20, Date = s_day.AddDays(2), Description = "" });

            // Each key holds the balance at the start of that day: 0 on s_day, 100 after the
            // income, 70 after the 10 * 3 purchase, 50 after the transfer of 20, so the last key
            // is s_day plus three days.
            SortedDictionary<DateTime, double> v_a_balance = v_db.calcAccountMoney(v_a);
            Assert.Equal(new[] { 0.0, 100, 70, 50 }, v_a_balance.Values);
            Assert.Equal(s_day.AddDays(3), v_a_balance.Keys.Last());
            // B's series holds only 0 and then the 20 it received.
            Assert.Equal(new[] { 0.0, 20 }, v_db.calcAccountMoney(v_b).Values);
            // For id 0 the series follows the income and the purchase, while the transfer between
            // A and B adds no step.
            Assert.Equal(new[] { 0.0, 100, 70 }, v_db.calcAccountMoney(0).Values);
        }

        [Fact]
        public void reportsByCategory()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_ann = v_db.addPerson(new CDatabaseManipulator.CPerson { m_display_name = "Ann" });
            uint v_tr = v_db.addTransaction(s_day, "", 0, v_ann, false, false, false);
            // First day, with Ann: product 3 for 2 * 5 = 10 and product 6 for 100.
            v_db.addPurchase(v_tr, 3, 2, 5, "", false);
            v_db.addPurchase(v_tr, 6, 100, 1, "", false);
            uint v_tr2 = v_db.addTransaction(s_day.AddDays(1).AddHours(3), "", 0, 0, false, false, false);
            // Second day, with no person: product 4 for 1 * 3 = 3 and category 2 itself for 4.
            v_db.addPurchase(v_tr2, 4, 1, 3, "", false);
            v_db.addPurchase(v_tr2, 2, 4, 1, "", false);

            Assert.Equal(4, v_db.reportArticles(s_day, s_day.AddDays(1)).Count);
            // Grouped by day under category 2: one article on the first day, two on the second.
            CDatabaseManipulator.CDict v_days = v_db.hashReportArticles(s_day, s_day.AddDays(1), 2);
            Assert.Equal(new[] { 1, 2 }, v_days.Values.Select(l => l.Count));
            // Daily sums under category 2 are 10, then 3 + 4 = 7; with Ann as filter only the
            // first day remains.
            Dictionary<DateTime, double> v_sums = v_db.hashReportSumArticles(s_day, s_day.AddDays(1), 2, 0, 0);
            Assert.Equal(10.0, v_sums[s_day]);
            Assert.Equal(7.0, v_sums[s_day.AddDays(1)]);
            Assert.Single(v_db.hashReportSumArticles(s_day, s_day.AddDays(1), 2, 0, v_ann));

            double v_all;
            // The total 17 includes the purchase of category 2 itself, which has no subtype entry;
            // 3 and 4 get 10 and 3.
            Dictionary<uint, CDatabaseManipulator.CSumProductInfo> v_food = v_db.subtypeReportArticles(s_day, s_day.AddDays(1), 2, out v_all, 0, 0);
            Assert.Equal(17.0, v_all);
            Assert.Equal(10.0, v_food[3].m_sum);
            Assert.Equal(3.0, v_food[4].m_sum);
            // Under the root, id 1, with Ann only the first transaction counts: 10 under 2 and 100
            // under 5, and category 7 appears with 0.
            Dictionary<uint, CDatabaseManipulator.CSumProductInfo> v_top = v_db.subtypeReportArticles(s_day, s_day.AddDays(1), 1, out v_all, 0, v_ann);
            Assert.Equal(110.0, v_all);
            Assert.Equal(10.0, v_top[2].m_sum);
            Assert.Equal(100.0, v_top[5].m_sum);
            Assert.Equal(0.0, v_top[7].m_sum);

            // true adds the subcategories for 17; false keeps only the purchase of category 2
            // itself, 4.
            Assert.Equal(17.0, v_db.calcArticleCostFromTime(s_day, s_day.AddDays(1), 2, true));
            Assert.Equal(4.0, v_db.calcArticleCostFromTime(s_day, s_day.AddDays(1), 2, false));
        }
    }
}
