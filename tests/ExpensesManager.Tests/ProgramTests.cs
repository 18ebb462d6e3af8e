/*
 * Starts the program through its non-public Program.Main, using a configuration saved beforehand,
 * and drives the main window from Application.Idle while Main's message loop runs. runProgram
 * waits until the main window is visible with no modal window open, hands it to the test and then
 * closes it so Main returns. Navigation links are clicked through the protected
 * LinkLabel.OnLinkClicked, and shownView finds the view that fills the content column. The tests
 * check which view each link shows, which links are disabled without a database, and that a date
 * range set in one view carries over to another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonClasses;
using ExpensesControls;
using ExpensesControls.Controls.MainControls;
using Xunit;

namespace ExpensesManager.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Each main window link is mapped to the view type it must show. Without a database, every
        /// link here except m_main_button and m_button_configuration must be disabled.
        /// </summary>
        static readonly Dictionary<string, Type> s_views = new Dictionary<string, Type>
        {
            { "m_products_button", typeof(ProductsControl) }, { "m_transactions_button", typeof(TransactionsListControl) },
            { "c_button_income", typeof(ManageIncomesControl) }, { "c_button_transfers", typeof(ManageTransfersControl) },
            { "m_statistics_button", typeof(StatisticsControl) }, { "c_scheduler_item", typeof(ScheduledListControl) },
            { "m_button_reports", typeof(CReportControl) }, { "m_button_exchange", typeof(MobileSynchronizeControl) },
            { "m_button_configuration", typeof(ConfigurationControl) }, { "m_main_button", typeof(MainViewControl) }
        };

        static void clickLink(Form _main, string _link)
        {
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(UiDriver.find<LinkLabel>(_main, _link), new object[] { new LinkLabelLinkClickedEventArgs(null) });
            // DoEvents lets the view switch finish before the caller inspects the window.
            Application.DoEvents();
        }

        static Control shownView(Form _main)
        {
            TableLayoutPanel v_table = UiDriver.find<TableLayoutPanel>(_main, "m_main_table_layout");
            // Single fails when no view or more than one view in column 1 is visible, so a switch
            // must hide the view shown before.
            return v_table.Controls.Cast<Control>().Single(c => v_table.GetColumn(c) == 1 && c.Visible);
        }

        // Saves a configuration without the update check, with a current profile of _database when given.
        static void saveConfiguration(string _database)
        {
            // This also points the configuration folder at a new temporary directory, so save
            // writes a fresh file for Main to load.
            TestDatabase.defaultDatabaseAndConfiguration();
            AppConfiguration v_cfg = new AppConfiguration();
            if (_database != null)
            {
                v_cfg.Profiles.addProfile(new AppConfiguration.CProfile { UserName = "home", DatabasePath = _database });
                v_cfg.CurrentUser = "home";
            }
            v_cfg.setCheckForUpdates(false);
            v_cfg.save();
        }

        // Starts the program through Program.Main with the saved configuration; _use gets its window
        // once it has been shown and for a while, and the window is closed after.
        static void runProgram(Action<Form> _use, params Action<Form>[] _dialogs)
        {
            // Main is non-public, so it is found by reflection in the assembly of Mainframe and
            // invoked with no arguments.
            MethodInfo v_main = typeof(ExpensesManager.Mainframe).Assembly.GetType("ExpensesManager.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            int v_ticks = 0;
            UiDriver.withDialogs(() =>
            {
                EventHandler v_idle = null;
                v_idle = (s, e) =>
                {
                    Form v_main_form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is ExpensesManager.Mainframe);
                    // Because of short-circuiting, v_ticks only counts idle turns in which the
                    // main form is visible with no modal window open. The handler acts on the 20th
                    // such turn.
                    if (v_main_form == null || !v_main_form.Visible || Application.OpenForms.Cast<Form>().Any(f => f.Modal) || ++v_ticks < 20)
                        return;
                    // The handler unsubscribes before calling _use. _use pumps messages itself
                    // through clickLink, which would otherwise enter this handler again.
                    Application.Idle -= v_idle;
                    _use(v_main_form);
                    // Closing the main form ends Main's message loop, so Invoke returns and
                    // withDialogs can check that every dialog handler ran.
                    v_main_form.Close();
                };
                Application.Idle += v_idle;
                v_main.Invoke(null, null);
            }, _dialogs);
        }

        [Fact]
        public void programShowsEveryViewOfItsDatabase()
        {
            saveConfiguration(TestDatabase.create());
            List<string> v_shown = new List<string>();
            runProgram(f =>
            {
                Assert.Equal("ExpensesManager", f.Text);
                TableLayoutPanel v_table = UiDriver.find<TableLayoutPanel>(f, "m_main_table_layout");
                Assert.Equal("ExpensesManager 1.2.0.1", UiDriver.find<Label>(f, "m_version").Text);
                Assert.True(UiDriver.find<LinkLabel>(f, "c_scheduler_item").Enabled);
                foreach (KeyValuePair<string, Type> v_link in s_views)
                {
                    clickLink(f, v_link.Key);
                    Control v_view = shownView(f);
                    Assert.IsType(v_link.Value, v_view);
                    // A view fills its cell when its top is within 10 pixels of the cell top and
                    // its height within 10 pixels of the table height.
                    Assert.True(v_view.Top < 10 && v_view.Height > v_table.Height - 10, v_link.Key + " fills its cell");
                    v_shown.Add(v_link.Key);
                }
                // The about link must open a modal DialogAbout showing the program version; the
                // handler checks it and closes it.
                UiDriver.withDialogs(() => clickLink(f, "m_button_about"), d =>
                {
                    Assert.IsType<DialogAbout>(d);
                    Assert.Equal("Version 1.2.0.1", UiDriver.find<Label>(d, "m_version").Text);
                    d.Close();
                });
            });
            // Every mapped link must have been clicked and checked inside the program window.
            Assert.Equal(s_views.Count, v_shown.Count);
        }

        [Fact]
        public void programWithoutADatabaseDisablesTheDataLinks()
        {
            saveConfiguration(null);
            // Without a database, startup must open exactly one modal window, which is cancelled;
            // withDialogs fails the test if it never appears.
            runProgram(f =>
            {
                foreach (string v_link in s_views.Keys)
                    Assert.Equal(v_link == "m_main_button" || v_link == "m_button_configuration", UiDriver.find<LinkLabel>(f, v_link).Enabled);
                foreach (string v_link in new[] { "m_add_product", "m_add_transaction", "m_manage_products", "m_manage_transactions", "m_manage_incomes" })
                    Assert.False(UiDriver.find<LinkLabel>(f, v_link).Enabled, v_link);
            }, d => UiDriver.click(d, "m_cancel"));
        }

        [Fact]
        public void showingAViewKeepsTheSharedDateRange()
        {
            string v_path = TestDatabase.create();
            CDatabaseManipulator v_db = new CDatabaseManipulator(v_path, CultureInfo.CurrentCulture);
            v_db.Connect();
            // The range runs from two months ago to 15 days later. Of the two incomes, only the
            // one at start + 5 days falls inside it; the one dated today lies past the end.
            DateTime v_start = DateTime.Today.AddMonths(-2), v_end = v_start.AddDays(15);
            foreach (DateTime v_day in new[] { v_start.AddDays(5), DateTime.Today })
                v_db.addIncome(new CDatabaseManipulator.CIncome { m_date = v_day, m_value = 10, m_description = "" });
            saveConfiguration(v_path);
            runProgram(f =>
            {
                clickLink(f, "m_button_reports");
                // The range is set on the reports view, and its start box is unchecked after the
                // value has been set.
                UiDriver.find<DateTimePicker>(shownView(f), "m_start").Value = v_start;
                UiDriver.find<DateTimePicker>(shownView(f), "m_start").Checked = false;
                UiDriver.find<DateTimePicker>(shownView(f), "m_end").Value = v_end;
                Action<string> v_show = _link =>
                {
                    clickLink(f, _link);
                    Assert.Equal(v_start, UiDriver.find<DateTimePicker>(shownView(f), "m_start").Value.Date);
                    Assert.Equal(v_end, UiDriver.find<DateTimePicker>(shownView(f), "m_end").Value.Date);
                    Assert.False(UiDriver.find<DateTimePicker>(shownView(f), "m_start").Checked);
                };
                // The incomes view must take over the range, and its list must show only the
                // income at start + 5 days.
                v_show("c_button_income");
                Assert.Single(UiDriver.find<ListView>(shownView(f), "m_list").Items);
                // Switching back to reports must keep the same range as well.
                v_show("m_button_reports");
            });
        }
    }
}
