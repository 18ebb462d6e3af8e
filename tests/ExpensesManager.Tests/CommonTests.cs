/*
 * Checks helpers of CommonClasses by their visible results: reports built from a TestDatabase, an
 * update check answered by the UpdateServer stub through a loopback proxy, a configuration written
 * under a temporary XDG_CONFIG_HOME and read back, and in-memory cases. Tests share no fields, but
 * the proxy and configuration tests set process-wide environment variables and
 * WebRequest.DefaultWebProxy, which stay in place for later tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CommonClasses;
using Xunit;

namespace ExpensesManager.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Shop buys Bread 2 × 5 = $10.00 and Milk 1.50 × 2 = $3.00, and the next day Bakery buys
        /// Bread 2.50 × 2 = $5.00; the two days total $18.00.
        /// </summary>
        [Fact]
        public void generatesHtmlReportsOfBothSchemes()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            DateTime v_day = new DateTime(2026, 3, 10);
            uint v_tr = v_db.addTransaction(v_day, "Shop", 0, 0, false, false, false);
            v_db.addPurchase(v_tr, 3, 2, 5, "fresh", false);
            v_db.addPurchase(v_tr, 4, 1.5f, 2, "", false);
            v_tr = v_db.addTransaction(v_day.AddDays(1), "Bakery", 0, 0, false, false, false);
            v_db.addPurchase(v_tr, 3, 2.5f, 2, "", false);

            string v_templates = TestDatabase.templates();
            // The missing folder set in the initializer must not throw; it is replaced by the real
            // templates before any report is generated.
            CGenerateReportHtml v_report = new CGenerateReportHtml("USD") { Database = v_db, TemplateDir = Path.Combine(v_templates, "missing") };
            v_report.TemplateDir = v_templates;
            List<double> v_progress = new List<double>();
            v_report.EventProgress += (x, p) => v_progress.Add(x);
            // Scheme 0 puts each purchase on its own row under a header per transaction; each
            // run's progress events are expected to end at 1.0, hence the clear before the second
            // run.
            string v_html = v_report.generateHtml(v_day, v_day.AddDays(1), 0, null);
            Assert.Contains("From 3/10/2026 until 3/11/2026", v_html);
            Assert.Contains("$18.00", v_html);
            Assert.Contains("<th colspan=\"3\">Bakery</th>", v_html);
            Assert.Contains("<td>Milk</td><td>2</td><td>$1.50</td><td></td><td>$3.00</td>", v_html);
            Assert.Contains("<td>Article</td>", v_html);
            Assert.Contains("header0_1.png", v_html);
            Assert.Equal(1.0, v_progress.Last());
            Assert.Equal(v_html, v_report.LastReport);

            v_progress.Clear();
            // Scheme 1 sums per item over the period: Bread has 5 + 2 = 7 pieces in 2 purchases
            // for $15.00, with 15 / 7 ≈ $2.14 as the average price.
            v_html = v_report.generateHtml(v_day, v_day.AddDays(1), 1, null);
            Assert.Contains("From 3/10/2026 until 3/11/2026", v_html);
            Assert.Contains("<td>Bread</td><td>7</td><td>$2.14</td><td>2</td><td>$15.00</td>", v_html);
            Assert.Contains("<th>Avg. price</th>", v_html);
            Assert.Equal(1.0, v_progress.Last());
        }

        [Fact]
        public void checksTheLatestVersionThroughAProxy()
        {
            int v_port = MobileTests.freePort();
            // The stub's Main loops forever, so it runs on a background thread that cannot keep
            // the test process alive; the 500 ms sleep gives it time to start listening.
            new Thread(() => UpdateServer.Program.Main(new[] { "1.3.0.0", v_port.ToString() })) { IsBackground = true }.Start();
            Thread.Sleep(500);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + v_port);
            // The environment is read once a process: another test may have read it already.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + v_port);
            CheckForUpdates v_check = new CheckForUpdates();
            Assert.True(v_check.checkLatestVersion());
            Assert.Equal("1.3.0.0", v_check.ActualVersion.ToString());
            Assert.True(new CheckForUpdates().checkLatestVersion());
            Assert.True(v_check.ActualVersion.isValid());
        }

        [Fact]
        public void comparesVersionsByTheFirstDifferingPart()
        {
            Func<string, CheckForUpdates.CVersion> v = s => { CheckForUpdates.CVersion r = new CheckForUpdates.CVersion(); Assert.True(r.loadFromString(s)); return r; };
            Assert.True(v("1.2.0.0") < v("1.3.0.0"));
            Assert.True(v("1.2.9.9") < v("1.3.0.0"));
            Assert.False(v("1.3.0.0") < v("1.2.9.9"));
            Assert.True(v("1.3.0.0") > v("1.2.9.9"));
            Assert.False(v("1.2.0.1") > v("1.2.0.1"));
            Assert.False(v("1.2.0.1") < v("1.2.0.1"));
            Assert.True(v("1.2.0.1") == v("1.2.0.1"));
            // A version never loaded is not valid, and a non-numeric part or only three parts make
            // loadFromString return false.
            Assert.False(new CheckForUpdates.CVersion().isValid());
            Assert.False(new CheckForUpdates.CVersion().loadFromString("1.2.x.0"));
            Assert.False(new CheckForUpdates.CVersion().loadFromString("1.2.0"));
        }

        [Fact]
        public void savesAndLoadsTheConfiguration()
        {
            // A new folder for XDG_CONFIG_HOME keeps the test away from the user's own
            // configuration; the move below expects the file at ExpensesManager/config.xml inside
            // it.
            string v_home = Path.Combine(Path.GetTempPath(), "em_cfg_" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", v_home);
            AppConfiguration v_cfg = new AppConfiguration();
            v_cfg.Profiles.addProfile(new AppConfiguration.CProfile { UserName = "home", DatabasePath = "/tmp/home.mdb", UserPassword = "secret" });
            v_cfg.Profiles.addProfile(new AppConfiguration.CProfile { UserName = "work", DatabasePath = "/tmp/work.mdb" });
            v_cfg.CurrentUser = "home";
            // An unknown user name is expected to be ignored, which leaves home current; passwords
            // compare case-sensitively, and a profile without a password accepts the empty string.
            v_cfg.CurrentUser = "nobody";
            Assert.True(v_cfg.CurrentProfile.isValidPassword("secret"));
            Assert.False(v_cfg.CurrentProfile.isValidPassword("Secret"));
            Assert.True(v_cfg.Profiles.getProfile("work").isValidPassword(""));
            v_cfg.setLanguage("pl-PL");
            v_cfg.setCheckForUpdates(false);
            v_cfg.PortNr = "9050";
            v_cfg.setPassword("pin");
            v_cfg.PriceFromStatistics = false;
            v_cfg.startListeningAutomatically = true;
            v_cfg.DefaultCurrencyIso = "EUR";
            v_cfg.save();

            AppConfiguration v_loaded = new AppConfiguration();
            Assert.True(v_loaded.load());
            Assert.Equal("home", v_loaded.CurrentUser);
            Assert.Equal("/tmp/home.mdb", v_loaded.CurrentProfile.DatabasePath);
            Assert.True(v_loaded.CurrentProfile.isValidPassword("secret"));
            Assert.False(v_loaded.CurrentProfile.isValidPassword(""));
            Assert.Equal(2, v_loaded.Profiles.size());
            Assert.Equal("pl-PL", v_loaded.getLanguage());
            Assert.False(v_loaded.getCheckForUpdates());
            Assert.Equal("9050", v_loaded.PortNr);
            Assert.Equal("pin", v_loaded.getPassword());
            Assert.False(v_loaded.PriceFromStatistics);
            Assert.True(v_loaded.startListeningAutomatically);
            Assert.Equal("EUR", v_loaded.DefaultCurrencyIso);

            // Removing the current profile leaves an empty current user and no current profile.
            v_loaded.removeProfile("home");
            Assert.Equal("", v_loaded.CurrentUser);
            Assert.Null(v_loaded.CurrentProfile);
            Assert.Equal(1, v_loaded.Profiles.size());

            // Moving the file to an Expenses folder gives the older layout: load fails,
            // loadOldCfg(true) reads it, and the old folder is expected to be gone, so a second
            // loadOldCfg finds nothing.
            string v_old = Path.Combine(v_home, "Expenses");
            Directory.CreateDirectory(v_old);
            File.Move(Path.Combine(v_home, "ExpensesManager", "config.xml"), Path.Combine(v_old, "config.xml"));
            AppConfiguration v_old_cfg = new AppConfiguration();
            Assert.False(v_old_cfg.load());
            Assert.True(v_old_cfg.loadOldCfg(true));
            Assert.Equal("home", v_old_cfg.CurrentUser);
            Assert.False(Directory.Exists(v_old));
            Assert.False(new AppConfiguration().loadOldCfg(true));

            Assert.Equal("en", new AppConfiguration().getAvailableLanguages().First().Name);
        }

        [Fact]
        public void showsMoneyAndNamesInAChosenCulture()
        {
            // 1234.567 rounds to $1,234.57 with grouping; an unknown code such as XYZ gives 7.00
            // with no symbol, and getCurrencySymbol gives an empty string for it.
            Assert.Contains("€", UIConverters.moneyToString(12.5, "EUR"));
            Assert.Contains("zł", UIConverters.moneyToString(12.5, "PLN"));
            Assert.Equal("$1,234.57", UIConverters.moneyToString(1234.567, "USD"));
            Assert.Equal("7.00", UIConverters.moneyToString(7, "XYZ").Trim());
            Dictionary<string, CultureInfo> v_all = UIConverters.MoneySymbols.getAllIsoMoney();
            Assert.True(v_all.Count > 50);
            Assert.Contains("PLN", v_all.Keys);
            Assert.Equal("€", UIConverters.MoneySymbols.getCurrencySymbol("EUR"));
            Assert.Equal("", UIConverters.MoneySymbols.getCurrencySymbol("XYZ"));
            Assert.Equal("styczeń", UIConverters.getMonthName(1, "pl-PL"));
            Assert.Equal("Monday", UIConverters.getDayOfWeekName(DayOfWeek.Monday, "en-US"));
            Assert.Equal("USD", UIConverters.MoneySymbols.getCurrentCurrencyIso());
        }

        [Fact]
        public void remindersAndLinksFollowTheirRules()
        {
            // A reminder is a unit letter and a count, and calculate goes back that far: W3 gives
            // a date 21 days earlier, M1 one month earlier and D2 two days earlier.
            Reminder v_reminder = Reminder.fromString("W3");
            Assert.Equal(Reminder.ReminderUnit.WEEKS, v_reminder.Unit);
            Assert.Equal(3u, v_reminder.Value);
            Assert.Equal(new DateTime(2026, 2, 8), v_reminder.calculate(new DateTime(2026, 3, 1)));
            Assert.Equal(new DateTime(2026, 1, 28), Reminder.fromString("M1").calculate(new DateTime(2026, 2, 28)));
            Assert.Equal(new DateTime(2026, 2, 26), Reminder.fromString("D2").calculate(new DateTime(2026, 2, 28)));
            // A new reminder is D0; a lowercase unit, a missing count, an unknown unit and a
            // negative count all throw ArgumentException.
            Assert.Equal("D0", new Reminder().StringRepresentation);
            foreach (string v_wrong in new[] { "d5", "W", "X3", "D-1" })
                Assert.Throws<ArgumentException>(() => Reminder.fromString(v_wrong));

            // Empty pieces from the leading, doubled and trailing backslashes are dropped, leaving
            // three items; an index past the end gives an empty string, getSubLink(2) gives the
            // first two with trailing backslashes, and getRestLink(2) here gives Bread and Rye.
            CSplitLink v_link = new CSplitLink(@"\Food\\Bread\Rye\");
            Assert.Equal(3, v_link.count);
            Assert.Equal("Bread", v_link.getItem(1));
            Assert.Equal("", v_link.getItem(3));
            Assert.Equal(@"Food\Bread\", v_link.getSubLink(2));
            Assert.Equal(@"Bread\Rye\", v_link.getRestLink(2));
            Assert.Equal(new[] { "Food", "Bread", "Rye" }, v_link.ToArray());
            Assert.Equal(0, new CSplitLink("").count);
        }

        [Fact]
        public void sortsAListViewByTheClickedColumn()
        {
            ListView v_view = new ListView();
            Form v_form = new Form();
            v_form.Controls.Add(v_view);
            v_form.Show();
            v_view.Columns.Add("Name").Tag = new ListViewColumnSorter.CComparer((a, b) => string.Compare(((ListViewItem)a).Text, ((ListViewItem)b).Text, StringComparison.Ordinal));
            // The Sum comparer reads the int stored in each subitem's Tag, so ascending order is
            // c(1), b(3), a(10); comparing the texts would give c, a, b, since 10 sorts before 3
            // as text.
            v_view.Columns.Add("Sum").Tag = new ListViewColumnSorter.CComparer((a, b) => ((int)ListViewColumnSorter.getSubitemTag(a, 1)).CompareTo((int)ListViewColumnSorter.getSubitemTag(b, 1)));
            foreach (var v_row in new[] { Tuple.Create("b", 3), Tuple.Create("a", 10), Tuple.Create("c", 1) })
            {
                ListViewItem v_item = v_view.Items.Add(v_row.Item1);
                v_item.SubItems.Add(v_row.Item2.ToString()).Tag = v_row.Item2;
            }
            ListViewColumnSorter v_sorter = new ListViewColumnSorter { View = v_view };
            Func<string> v_order = () => string.Concat(v_view.Items.Cast<ListViewItem>().Select(i => i.Text));
            v_sorter.sortByColumn(1, SortOrder.Ascending);
            Assert.Equal("cba", v_order());
            v_sorter.sortByColumn(1, SortOrder.Descending);
            Assert.Equal("abc", v_order());
            v_sorter.sortByColumn(0, SortOrder.Descending);
            Assert.Equal("cba", v_order());
            Assert.Equal(0, v_sorter.SortColumn);
            v_sorter.sortByColumn(-1, SortOrder.None);
            Assert.Equal(-1, v_sorter.SortColumn);
            v_form.Close();
        }

        [Fact]
        public void readsTheFramesOfAnAnimation()
        {
            List<byte[]> v_frames = new List<byte[]>();
            foreach (int v_width in new[] { 5, 7 })
                using (Bitmap v_bmp = new Bitmap(v_width, 4))
                using (MemoryStream v_png = new MemoryStream())
                {
                    v_bmp.Save(v_png, ImageFormat.Png);
                    v_frames.Add(v_png.ToArray());
                }
            // The file is the header, then both PNG frames, then, at m_offset_lists, one long per
            // frame with its start: for a header of H bytes and frames of A and B bytes, the
            // offsets are H and H + A and the list starts at H + A + B.
            MemoryStream v_file = new MemoryStream();
            CAnimateImageReader.CHeader v_header = new CAnimateImageReader.CHeader(true);
            int v_header_size = v_header.toByteArray().Length;
            v_header.m_number_phases = 2;
            v_header.m_offset_lists = v_header_size + v_frames[0].Length + v_frames[1].Length;
            v_header.save(v_file);
            v_frames.ForEach(f => v_file.Write(f, 0, f.Length));
            BinaryWriter v_writer = new BinaryWriter(v_file);
            v_writer.Write((long)v_header_size);
            v_writer.Write((long)(v_header_size + v_frames[0].Length));
            v_file.Position = 0;

            CAnimateImageReader v_reader = new CAnimateImageReader();
            // Dimensions come from frame 0, 5 × 4, while decodeImage(1) decodes the frame that is
            // 7 pixels wide.
            Assert.True(v_reader.load(v_file));
            Assert.Equal(2, v_reader.Phases);
            Assert.Equal(new Size(5, 4), v_reader.Dimensions);
            Assert.Equal(7, v_reader.decodeImage(1).Width);
            // Ten zero bytes are refused, and the failed load resets Phases from 2 to 0.
            Assert.False(v_reader.load(new MemoryStream(new byte[10])));
            Assert.Equal(0, v_reader.Phases);
        }
    }
}
