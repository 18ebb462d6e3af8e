/*
 * Exercises the jobs built on CDatabaseManipulator: scheduled transactions and their pending
 * occurrences, conversion of an older database file, background generation of example data,
 * default price and amount proposals, and exchange of categories and phone operations. Each test
 * opens its own databases through TestDatabase.connect, so the only state shared between tests is
 * the static start date. The scheduling test depends on call order: occurrences are calculated,
 * then accepted or cancelled, and each later calculation reflects what was handled before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonClasses;
using ExpensesControls;
using MobileExchangeSchemat;
using Xunit;

namespace ExpensesManager.Tests
{
    public class DatabaseJobsTests
    {
        /// <summary>
        /// Start date of every schedule pattern built here and time of each template transaction;
        /// the January 1 occurrence checks compare against it.
        /// </summary>
        static readonly DateTime s_jan = new DateTime(2026, 1, 1);

        /// <summary>
        /// Creates a template transaction at s_jan holding one purchase and registers it as a new
        /// schedule, returning the schedule id. The transaction is added with the fifth argument
        /// true, and the schedules test expects getNumberTransactions to stay 0 afterwards, so such
        /// a template is not counted among ordinary transactions.
        /// </summary>
        static uint addScheduled(CDatabaseManipulator _db, string _comment, string _pattern, Reminder _reminder)
        {
            uint v_tr = _db.addTransaction(s_jan, _comment, 0, 0, true, false, false);
            // Product 6, price 80, amount 1: each accepted copy later reports a sum of 80.
            _db.addPurchase(v_tr, 6, 80, 1, "", false);
            // An id of 0 asks for a new schedule; passing an existing id updates that schedule and
            // returns the same id.
            return _db.addOrUpdateScheduledTransaction(0, v_tr, _pattern, _reminder);
        }

        [Fact]
        public void schedulesTransactionsAndHandlesThePendingOnes()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_rent = addScheduled(v_db, "Rent", "start=2026-01-01;every=1;unit=D;count=1", new Reminder());
            CDatabaseManipulator.ScheduledTransaction v_read = v_db.getScheduledTransaction(v_rent);
            Assert.Equal("Rent", v_read.Description);
            Assert.Equal(0, v_db.getNumberTransactions());
            // Rewrites the schedule to a monthly pattern ending 2026-03-31 with a W3 reminder,
            // keeping the same template transaction; the returned id must be unchanged.
            Assert.Equal(v_rent, v_db.addOrUpdateScheduledTransaction(v_rent, v_read.TransactionId, "start=2026-01-01;every=1;unit=M;end=2026-03-31", Reminder.fromString("W3")));
            v_read = v_db.getAllScheduledTransactions().Single();
            Assert.Equal("start=2026-01-01;every=1;unit=M;end=2026-03-31", v_read.Pattern);
            Assert.Equal("W3", v_read.Reminder.StringRepresentation);

            // With CurrentDate on February 1 the pending list holds January 1 and February 1, in
            // date order.
            PendingTransactionsCalculator v_calc = new PendingTransactionsCalculator(v_db) { CurrentDate = new DateTime(2026, 2, 1) };
            List<PendingTransactionsCalculator.PendingTransaction> v_pending = v_calc.calculate();
            Assert.Equal(new[] { s_jan, new DateTime(2026, 2, 1) }, v_pending.Select(p => p.ExecutionDate));
            // A week later the March 1 occurrence joins the list, although it still lies ahead of
            // CurrentDate.
            v_calc.CurrentDate = new DateTime(2026, 2, 8);
            Assert.Equal(3, v_calc.calculate().Count);

            // Accepting writes the occurrence as a real transaction; cancelling writes nothing,
            // yet both take the occurrence off the pending list.
            PendingTransactionsManipulator v_manipulator = new PendingTransactionsManipulator(v_db);
            v_manipulator.acceptAndAdd(v_pending[0]);
            v_manipulator.cancelAndAdd(v_pending[1]);
            // Only the accepted copy comes back for January to March, even though the template
            // also carries the January 1 time, so range queries leave the template out.
            CDatabaseManipulator.CTransaction v_copy = v_db.getTransactionsFromTime(s_jan, new DateTime(2026, 3, 31)).Single();
            Assert.Equal(s_jan, v_copy.m_time);
            Assert.Equal(80f, v_copy.m_sum);
            Assert.Equal("Rent", v_copy.m_comment);
            // CurrentDate is still February 8, so only March 1 remains once the first two
            // occurrences are handled.
            Assert.Equal(new[] { new DateTime(2026, 3, 1) }, v_calc.calculate().Select(p => p.ExecutionDate));
            Assert.Empty(v_calc.Outdated);
            // Handling the last occurrence before the pattern's end date empties the pending list
            // and moves the schedule into Outdated.
            v_manipulator.acceptAndAdd(v_calc.calculate().Single());
            Assert.Empty(v_calc.calculate());
            Assert.Single(v_calc.Outdated);

            // Removing the schedule leaves the two accepted copies, dated January 1 and March 1,
            // in place.
            v_db.removeScheduledTransaction(v_rent);
            Assert.Empty(v_db.getAllScheduledTransactions());
            Assert.Equal(2, v_db.getNumberTransactions());
        }

        [Fact]
        public void convertsAnOldDatabaseOnConnect()
        {
            // The 0.8 script is converted while connecting, and the asserts below check data
            // carried through that conversion.
            CDatabaseManipulator v_db = TestDatabase.connect("db_0_8.sql");
            Assert.True(v_db.isConnected());
            Assert.Equal(new Version("1.0.0.3"), v_db.getDBVersion());
            Assert.Equal(2, v_db.getProductOrder()[4]);
            Assert.Equal(3f, v_db.getTransactionsFromTime(new DateTime(2026, 3, 10), new DateTime(2026, 3, 10)).Single().m_sum);
            // The converted schedule shows in the scheduler list with an empty second column.
            ScheduledListControl v_scheduler = new ScheduledListControl();
            v_scheduler.DatabaseManipulator = v_db;
            Assert.Equal("", UiDriver.find<ListView>(v_scheduler, "m_scheduled").Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            // Setting Period to an empty string yields a pattern starting today, as the StartsWith
            // check shows.
            using (TransactionDialog v_dialog = new TransactionDialog(v_db, null, true) { Period = "" })
                Assert.StartsWith("start=" + DateTime.Today.ToString("yyyy-MM-dd") + ";", v_dialog.Period);
            uint v_account = v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash" });
            v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = s_jan, m_value = 10, m_account_id = v_account, m_description = "" });
            // A transfer with no target account only lowers its source: the balance series goes 0,
            // then 10 after the income, then 6 after the transfer of 4.
            v_db.addTransfer(new CDatabaseManipulator.CTransfer { AccountFrom = v_account, Money = 4, Date = s_jan.AddDays(1), Description = "" });
            Assert.Equal(new[] { 0.0, 10, 6 }, v_db.calcAccountMoney(v_account).Values);
            uint v_cheese = v_db.addGroup("Cheese", "", 2, 0);
            // The new group takes order 3 under category 2, after the existing children there.
            Assert.Equal(3, v_db.getProductOrder()[(int)v_cheese]);
            addScheduled(v_db, "Rent", "start=2026-01-01;every=1;unit=D;count=2", new Reminder());
            // A daily pattern from January 1 with count=2 gives exactly two pending occurrences.
            Assert.Equal(2, new PendingTransactionsCalculator(v_db).calculate().Count);
            // Removing person 1 keeps transaction 1 but sets its person id to 0.
            v_db.removePerson(1);
            Assert.Equal(0u, v_db.getTransactionInfoByID(1).m_person_id);

            CDatabaseVersionConverter v_converter = new CDatabaseVersionConverter(v_db);
            Assert.True(v_converter.convert(new Version("1.0.0.2")));
            Assert.Equal(new Version("1.0.0.2"), v_db.getDBVersion());
            Assert.Empty(v_db.getAllScheduledTransactions());
            Assert.True(v_converter.convert(new Version("1.0.0.3")));
            Assert.Equal(new Version("1.0.0.3"), v_db.getDBVersion());
            Assert.Equal(5, v_db.getNumberProducts());
            Assert.Null(v_converter.getConvertPath(new Version("2.0.0.0")));
            Assert.False(v_converter.canConvert(new Version("2.0.0.0")));
        }

        [Fact]
        public void generatesExampleData()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            DatabaseExampleGenerator v_generator = new DatabaseExampleGenerator(v_db);
            // The worker completes on another thread, so completion is signalled through this
            // event and the error is captured for the asserts on the test thread.
            ManualResetEvent v_done = new ManualResetEvent(false);
            Exception v_error = null;
            int v_progress = -1;
            // Math.Max keeps the highest percentage seen, whatever order the progress events
            // arrive in.
            v_generator.ProgressChanged += (s, e) => v_progress = Math.Max(v_progress, e.ProgressPercentage);
            v_generator.RunWorkerCompleted += (s, e) => { v_error = e.Error; v_done.Set(); };
            v_generator.RunWorkerAsync();
            Assert.True(v_done.WaitOne(TimeSpan.FromMinutes(5)));
            Assert.Null(v_error);
            Assert.Equal(3, v_db.getPersons().Count);
            Assert.Equal(3, v_db.getBankAccounts().Count);
            // The same count method that, with true, includes transparent incomes must reach at
            // least 3 * 24.
            Assert.True(v_db.calculateNumerIncomes(true) >= 3 * 24);
            Assert.True(v_db.getNumberTransactions() > 100);
            LinkedList<CDatabaseManipulator.CArticlesReport> v_purchases = v_db.reportArticles(DateTime.MinValue, DateTime.Today);
            Assert.True(v_purchases.Min(a => a.m_amount) >= 1);
            // Product 8 must appear among the generated purchases, and every amount is at least 1.
            Assert.Contains(v_purchases, a => a.m_product_id == 8);
            Assert.True(v_progress > 90);

            v_db = TestDatabase.connect();
            v_generator = new DatabaseExampleGenerator(v_db);
            bool v_cancelled = false;
            v_generator.RunWorkerCompleted += (s, e) => { v_cancelled = e.Cancelled; v_done.Set(); };
            // The event is still set from the first run and must be reset, or WaitOne would return
            // at once; the first generator's handler is attached to that finished generator only.
            v_done.Reset();
            v_generator.RunWorkerAsync();
            // Cancelling right after the start stops generation early: the run reports Cancelled
            // and leaves fewer than 100 transactions.
            v_generator.CancelAsync();
            Assert.True(v_done.WaitOne(TimeSpan.FromMinutes(5)));
            Assert.True(v_cancelled);
            Assert.True(v_db.getNumberTransactions() < 100);
        }

        [Fact]
        public void proposesAmountAndPriceFromRecentPurchases()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            // Three purchases of product 3 two days ago, all with amount 2, at prices 2.5, 3 and
            // 2.5.
            foreach (float v_price in new[] { 2.5f, 3f, 2.5f })
            {
                uint v_tr = v_db.addTransaction(DateTime.Today.AddDays(-2), "", 0, 0, false, false, false);
                v_db.addPurchase(v_tr, 3, v_price, 2, "", false);
            }
            MostFrequentProductValuesCalculator v_calc = new MostFrequentProductValuesCalculator();
            v_calc.calculate(v_db);
            MostFrequentProductValuesCalculator.DefaultValues v_bread = v_calc.getDefaultValue(3);
            Assert.True(v_bread.Found);
            // 2.5 occurs twice against once for 3, and the proposed price is 2.5, not the average
            // of about 2.67.
            Assert.Equal(2.5, v_bread.Price);
            Assert.Equal(2, v_bread.Amout);
            // Product 4 was never bought, so no default is found for it.
            Assert.False(v_calc.getDefaultValue(4).Found);
        }

        [Fact]
        public void exchangesCategoriesAndPhoneOperations()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            v_db.addGroup("Tea", "Green", 2, 0);
            string v_file = Path.GetTempFileName();
            // Exports to a temporary file; the second database removes category 5 and its subtree
            // first, and after import both databases list the same links.
            v_db.exportCategories(v_file, false);
            CDatabaseManipulator v_other = TestDatabase.connect();
            v_other.removeArticlesTree(5);
            v_other.importCategories(v_file);
            Assert.Equal(v_db.getProductList().Select(p => v_db.getLinkFromProductID(p.m_id)), v_other.getProductList().Select(p => v_other.getLinkFromProductID(p.m_id)));
            // A MemoryStream over a 10-byte array cannot grow, so the export fails; ThrowsAny
            // accepts InvalidOperationException or a derived type.
            Assert.ThrowsAny<InvalidOperationException>(() => v_db.exportCategories(new MemoryStream(new byte[10]), false));
            CExportCategoriesInner v_orphan = new CExportCategoriesInner();
            // Parent 99 exists neither in the import nor in the database, which ends in
            // KeyNotFoundException.
            v_orphan.m_categories.Add(new CCategory { m_id = 100, m_parent = 99, m_category_name = "Orphan" });
            Assert.Throws<KeyNotFoundException>(() => v_other.importCategories(v_orphan));

            CExportOperations v_refused = new CExportOperations();
            // Id 3 is named Rye here and the buy refers to id 55, which no definition or added
            // category supplies; the import returns false and writes no transaction.
            v_refused.m_def_categories.Add(new CCategory { m_id = 3, m_category_name = "Rye" });
            v_refused.m_added_transactions.Add(new MobileExchangeSchemat.CTransaction { m_description = "x", m_buys = { new MobileExchangeSchemat.CTransaction.CBuy { m_id = 55, m_amount = 1, m_price = 1 } } });
            Assert.False(v_db.importExternalData(v_refused));
            Assert.Equal(0, v_db.getNumberTransactions());

            CExportOperations v_ops = new CExportOperations();
            // This definition matches the local name of id 3, so the import goes ahead.
            v_ops.m_def_categories.Add(new CCategory { m_id = 3, m_category_name = "Bread" });
            // Phone-side id 100 is a new category under 2; the buy referring to id 100 lands on
            // the local id it receives, found below through the link Food\Juice.
            v_ops.m_added_categories.Add(new CCategory { m_id = 100, m_parent = 2, m_category_name = "Juice", m_category_description = "" });
            // Cost 2 * 1.5 + 1 * 4 = 7. This database has no bank accounts, so bank id 77 matches
            // none, and the stored transaction has bank account 0.
            v_ops.m_added_transactions.Add(new MobileExchangeSchemat.CTransaction { m_time = s_jan, m_description = "Phone", m_bank_id = 77, m_buys = {
                new MobileExchangeSchemat.CTransaction.CBuy { m_id = 3, m_amount = 2, m_price = 1.5f, m_description = "" },
                new MobileExchangeSchemat.CTransaction.CBuy { m_id = 100, m_amount = 1, m_price = 4, m_description = "" } } });
            v_ops.m_incomes.Add(new MobileExchangeSchemat.CIncome { m_time = s_jan, m_description = "Gift", value = 30 });
            MemoryStream v_stream = new MemoryStream();
            // Going through the serializer exercises the stream overload of importExternalData.
            CSerializer<CExportOperations>.save(v_ops, v_stream);
            Assert.True(v_db.importExternalData(v_stream));
            uint v_juice = v_db.findTypeByLink(new CSplitLink(@"Food\Juice")).m_id;
            CDatabaseManipulator.CTransaction v_tr = v_db.getTransactionsFromTime(s_jan, s_jan).Single();
            Assert.Equal(7f, v_tr.m_sum);
            Assert.Equal(0u, v_tr.m_bank_account_id);
            Assert.Contains(v_db.getArticlesFromTransaction(v_tr.m_id), a => a.m_pt.m_id == v_juice);
            Assert.Equal(30, v_db.getIncomes().Single().m_value);
        }
    }
}
