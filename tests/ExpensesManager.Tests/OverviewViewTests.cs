/*
 * Tests the start view, the configuration view, the phone data exchange view and two version
 * dialogs. Each one is shown on its own plain form through UiDriver and gets a database from
 * TestDatabase. Tests that build a fresh AppConfiguration first call
 * TestDatabase.defaultDatabaseAndConfiguration, which points the configuration folder at a new
 * temporary directory, so each test saves and loads its own settings file. Each view gets its
 * configuration or database only after it has been shown. Its labels are then found by control
 * name and compared with what the view should derive from the database.
 */
using System;
using System.Globalization;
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
    public class OverviewViewTests
    {
        [Fact]
        public void overviewShowsTheNumbersOfTheDatabase()
        {
            // The database starts from db.sql. The label values asserted below are that script's
            // content plus the rows added here.
            CDatabaseManipulator v_db = TestDatabase.connect();
            uint v_tr = v_db.addTransaction(DateTime.Today, "", 0, 0, false, false, false);
            v_db.addPurchase(v_tr, 3, 2, 5, "", true);
            v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = DateTime.Today, m_value = 100, m_description = "" });
            uint v_rent = v_db.addTransaction(DateTime.Today, "Rent", 0, 0, true, false, false);
            // The schedule starts today, repeats monthly and runs two times. Only the occurrence
            // dated today is due, which gives the "Pending scheduled transactions: 1" expected
            // below.
            v_db.addOrUpdateScheduledTransaction(0, v_rent, "start=" + DateTime.Today.ToString("yyyy-MM-dd") + ";every=1;unit=M;count=2", new Reminder());
            ScheduledListControl v_scheduler = new ScheduledListControl();
            v_scheduler.DatabaseManipulator = v_db;
            // PendingTransactions hands the view the scheduler whose pending count it shows. The
            // database is assigned after UiDriver.show, the order every view test here uses.
            MainViewControl v_view = new MainViewControl { Configuration = new AppConfiguration { DefaultCurrencyIso = "USD" }, Version = "1.2.0.1", PendingTransactions = v_scheduler };
            UiDriver.show(v_view);
            v_view.UserDatabase = v_db;
            Assert.Equal("ExpensesManager 1.2.0.1", UiDriver.find<Label>(v_view, "m_version").Text);
            Assert.Equal("Categories: 7", UiDriver.find<Label>(v_view, "m_products").Text);
            Assert.Equal("Transactions: 1", UiDriver.find<Label>(v_view, "m_transactions").Text);
            // The expected $10.00 is the first purchase of 2 × 5, formatted with the USD currency
            // of the configuration.
            Assert.Equal("Costs this month: $10.00", UiDriver.find<Label>(v_view, "m_costs").Text);
            Assert.Equal("Incomes this month: $100.00", UiDriver.find<Label>(v_view, "m_incomes").Text);
            Assert.Equal("Pending scheduled transactions: 1", UiDriver.find<LinkLabel>(v_view, "m_pending").Text);
            // A purchase of 1 × 1 is added straight to the database, and the month's costs must
            // become $11.00 without any further call on the view.
            v_db.addPurchase(v_tr, 4, 1, 1, "", true);
            Assert.Equal("Costs this month: $11.00", UiDriver.find<Label>(v_view, "m_costs").Text);
            bool v_pending = false;
            v_view.EventSwitchToPending += () => v_pending = true;
            // OnLinkClicked is protected, so it is invoked by reflection to raise LinkClicked as a
            // user click would. The view must turn that into its EventSwitchToPending event.
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(UiDriver.find<LinkLabel>(v_view, "m_pending"), new object[] { new LinkLabelLinkClickedEventArgs(null) });
            Assert.True(v_pending);
        }

        [Fact]
        public void wizardMakesAProfileWithADatabase()
        {
            TestDatabase.defaultDatabaseAndConfiguration();
            AppConfiguration v_cfg = new AppConfiguration();
            // An empty path and no Connect call leave this manipulator unconnected, which the view
            // must show through its m_no_database label.
            CDatabaseManipulator v_db = new CDatabaseManipulator("", CultureInfo.CurrentUICulture);
            MainViewControl v_view = new MainViewControl { Configuration = v_cfg };
            UiDriver.show(v_view);
            v_view.UserDatabase = v_db;
            Assert.True(UiDriver.find<Label>(v_view, "m_no_database").Visible);
            string v_path = Path.Combine(Path.GetTempPath(), "em_" + Guid.NewGuid().ToString("N") + ".mdb");
            // The wizard must open exactly one modal dialog. It is answered from Application.Idle
            // with a profile name and a fresh temporary database path, and withDialogs fails the
            // test if it never opens.
            UiDriver.withDialogs(v_view.wizard, d =>
            {
                UiDriver.find<TextBox>(d, "m_name").Text = "home";
                UiDriver.find<TextBox>(d, "m_path").Text = v_path;
                UiDriver.click(d, "m_ok");
            });
            Assert.True(v_db.isConnected());
            Assert.Equal(v_path, v_cfg.CurrentProfile.DatabasePath);
            // The wizard must connect this same manipulator instance to the new file, whose
            // content comes from the default database: three persons and more than 100
            // transactions.
            Assert.Equal(3, v_db.getPersons().Count);
            Assert.True(v_db.getNumberTransactions() > 100);
            Assert.StartsWith("Transactions: ", UiDriver.find<Label>(v_view, "m_transactions").Text);
            Assert.True(UiDriver.find<LinkLabel>(v_view, "m_add_transaction").Enabled);
            // With no handlers, this call only returns if the wizard, now that a database is
            // connected, opens no dialog that needs an answer.
            UiDriver.withDialogs(v_view.wizard);
        }

        [Fact]
        public void configurationChangesAreSavedAndLoaded()
        {
            string v_home = TestDatabase.defaultDatabaseAndConfiguration();
            AppConfiguration v_cfg = new AppConfiguration();
            // The control edits v_cfg itself; nothing reaches the disk until v_cfg.save below.
            ConfigurationControl v_view = new ConfigurationControl(v_cfg);
            UiDriver.show(v_view);
            string v_path = Path.Combine(v_home, "work.mdb");
            // The first profile added, home, becomes the current user. Adding a profile also
            // creates its database file, whose version is read back from work.mdb.
            foreach (string v_name in new[] { "home", "work" })
            {
                UiDriver.find<TextBox>(v_view, "m_profile_name").Text = v_name;
                UiDriver.find<TextBox>(v_view, "m_profile_path").Text = Path.Combine(v_home, v_name + ".mdb");
                UiDriver.click(v_view, "m_add_profile");
            }
            Assert.Equal("home", v_cfg.CurrentUser);
            Assert.Equal(new Version("1.0.0.3"), CDatabaseManipulator.getDBVersion(v_path));
            UiDriver.select(UiDriver.find<ListView>(v_view, "m_profiles"), i => i.Text == "work");
            UiDriver.click(v_view, "m_current_profile");
            // The currency combo holds ComboBoxItem entries whose Tag is the ISO code and whose
            // shown text joins the code and the symbol.
            UiDriver.find<ComboBox>(v_view, "m_currency").SelectedItem = UiDriver.find<ComboBox>(v_view, "m_currency").Items.Cast<ComboBoxItem>().Single(i => (string)i.Tag == "EUR");
            Assert.Equal("EUR €", UiDriver.find<ComboBox>(v_view, "m_currency").Text);
            UiDriver.find<TextBox>(v_view, "m_port").Text = "9050";
            UiDriver.find<TextBox>(v_view, "m_password").Text = "pin";
            UiDriver.find<CheckBox>(v_view, "m_check_updates").Checked = false;
            UiDriver.find<CheckBox>(v_view, "m_listen").Checked = true;
            ComboBox v_language = UiDriver.find<ComboBox>(v_view, "m_language");
            // The language list fills in later. The view is hidden and shown again up to 100
            // times, 50 ms apart (about 5 seconds), until the list has items.
            for (int i = 0; i < 100 && v_language.Items.Count == 0; i++, Thread.Sleep(50))
            {
                v_view.Hide();
                v_view.Show();
            }
            v_language.SelectedItem = v_language.Items.Cast<ComboBoxItem>().Single(i => (string)i.Tag == "en");
            v_cfg.save();

            // A second configuration reads the saved file from the same folder.
            // PriceFromStatistics was never touched here, so its expected true is the value kept
            // through save and load.
            AppConfiguration v_loaded = new AppConfiguration();
            Assert.True(v_loaded.load());
            Assert.Equal("work", v_loaded.CurrentUser);
            Assert.Equal(v_path, v_loaded.CurrentProfile.DatabasePath);
            Assert.Equal("EUR", v_loaded.DefaultCurrencyIso);
            Assert.Equal("9050", v_loaded.PortNr);
            Assert.Equal("pin", v_loaded.getPassword());
            Assert.False(v_loaded.getCheckForUpdates());
            Assert.True(v_loaded.startListeningAutomatically);
            Assert.True(v_loaded.PriceFromStatistics);
            Assert.Equal("en", v_loaded.getLanguage());

            // Removing the profile that is current leaves no current profile and one profile in
            // the list.
            UiDriver.select(UiDriver.find<ListView>(v_view, "m_profiles"), i => i.Text == "work");
            UiDriver.click(v_view, "m_remove_profile");
            Assert.Null(v_cfg.CurrentProfile);
            Assert.Equal(1, v_cfg.Profiles.size());
        }

        // Runs the phone stand-in against the view, pumping the view's messages meanwhile.
        static bool phone(string _password, string _operations, int _port, out string _output)
        {
            string v_output = null;
            bool v_ok = false;
            // A lambda cannot capture an out parameter, so the client's output goes through the
            // local v_output and is copied to _output once the thread has ended.
            Thread v_phone = new Thread(() => v_ok = MobileClient.Program.run("127.0.0.1", _port, _password, _operations, out v_output));
            v_phone.Start();
            // Join waits at most 10 ms per turn. Between turns, DoEvents runs this thread's
            // messages, where the view lives, so the view can answer the client while the test
            // waits.
            while (!v_phone.Join(10))
                Application.DoEvents();
            _output = v_output;
            return v_ok;
        }

        [Fact]
        public void dataExchangeAuthorizesThePhoneAndImportsItsOperations()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            v_db.addBankAccount(new CDatabaseManipulator.CBankAccount { m_display_name = "Cash" });
            int v_port = MobileTests.freePort();
            // With startListeningAutomatically set, the view must start listening as soon as it
            // has both configuration and database, which IsListening checks.
            AppConfiguration v_cfg = new AppConfiguration { PortNr = v_port.ToString(), startListeningAutomatically = true };
            v_cfg.setPassword("pin");
            MobileSynchronizeControl v_view = new MobileSynchronizeControl();
            Form v_form = UiDriver.show(v_view);
            v_view.setConfiguration(v_cfg);
            v_view.setDatabase(v_db);
            Assert.True(v_view.IsListening);

            string v_output;
            // A wrong password is refused before any operations are sent, so no operations file is
            // given.
            Assert.False(phone("wrong", null, v_port, out v_output));
            Assert.Contains("Authorization: refused (Wrong password)", v_output);

            CExportOperations v_ops = new CExportOperations();
            // One phone transaction holds a single purchase of 2 × 1.5 = 3, which is the sum
            // expected in today's transactions after the import.
            v_ops.m_added_transactions.Add(new MobileExchangeSchemat.CTransaction { m_time = DateTime.Today, m_description = "Phone", m_buys = { new MobileExchangeSchemat.CTransaction.CBuy { m_id = 3, m_amount = 2, m_price = 1.5f, m_description = "" } } });
            string v_file = Path.GetTempFileName();
            CSerializer<CExportOperations>.save(v_ops, v_file);
            Assert.True(phone("pin", v_file, v_port, out v_output), v_output);
            Assert.Contains("Authorization: success", v_output);
            Assert.Contains("Bank accounts: 1 Cash", v_output);
            Assert.Contains("Categories: 7 Food, Bread, Milk", v_output);
            Assert.Contains("Operations: success", v_output);
            Assert.Equal(3f, v_db.getTransactionsFromTime(DateTime.Today, DateTime.Today).Single().m_sum);
            // The log line must end with the byte count of the operations file the client sent.
            Assert.Contains(UiDriver.find<ListBox>(v_view, "m_log").Items.Cast<string>(), l => l.EndsWith("Received ExportOperations (" + new FileInfo(v_file).Length + " bytes)"));
            // With this unclosed XML the import is refused, and the database still holds only the
            // one imported transaction.
            File.WriteAllText(v_file, "<ExportOperations><AddedTransactions>");
            Assert.False(phone("pin", v_file, v_port, out v_output));
            Assert.Contains("Operations: refused", v_output);
            Assert.Single(v_db.getTransactionsFromTime(DateTime.Today, DateTime.Today));
            // closingProc must stop the listener, which IsListening then reports.
            v_view.closingProc();
            Assert.False(v_view.IsListening);
            v_form.Close();
        }

        [Fact]
        public void dialogsShowTheVersions()
        {
            // The dialog must copy its two version properties into its labels.
            using (FormNewVersionAvailable v_new = new FormNewVersionAvailable { CurrentVersion = "1.2.0.1", LatestVersion = "1.3.0.0" })
            {
                v_new.Show();
                Assert.Equal("1.2.0.1", UiDriver.find<Label>(v_new, "m_current").Text);
                Assert.Equal("1.3.0.0", UiDriver.find<Label>(v_new, "m_latest").Text);
            }
            using (Form v_owner = new Form())
            using (DialogAbout v_about = new DialogAbout())
            {
                v_owner.Show();
                v_about.Show(v_owner);
                // The about dialog, shown with an owner, is expected to show "Version " followed
                // by the version of the assembly that defines Form.
                Assert.Equal("Version " + typeof(Form).Assembly.GetName().Version, UiDriver.find<Label>(v_about, "m_version").Text);
            }
        }
    }
}
