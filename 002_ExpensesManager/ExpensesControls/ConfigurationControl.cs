/*
 * Shows the settings held in an AppConfiguration and writes each edit straight back into it. The
 * constructor fills the check boxes, port, password and currency list while m_loading is set, so
 * OnSettingChanged returns early and nothing is written back during the fill. After that, each
 * change copies every setting back in one pass. The profile list is rebuilt from the configuration
 * after each add, remove or current-profile change and whenever the view becomes visible. Becoming
 * visible is also when the language list is filled, if the languages are available by then.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// Profiles, language, update check, prices from statistics, currency and data exchange settings.
	/// Changes go into the AppConfiguration; the current profile and the language take effect at the
	/// next start.
	/// </summary>
	public partial class ConfigurationControl : UserControl
	{
		private readonly AppConfiguration m_cfg;
		/// <summary>
		/// True while controls are being filled from the configuration; OnSettingChanged ignores
		/// events raised meanwhile.
		/// </summary>
		private bool m_loading;

		public ConfigurationControl(AppConfiguration _cfg)
		{
			m_cfg = _cfg;
			InitializeComponent();
			CViewHelpers.firstInTableCell(this);
			m_profiles.Columns.Add("Profile", 120);
			m_profiles.Columns.Add("Database", 300);
			m_profiles.Columns.Add("Current", 60);
			m_loading = true;
			m_check_updates.Checked = m_cfg.getCheckForUpdates();
			m_prices.Checked = m_cfg.PriceFromStatistics;
			m_listen.Checked = m_cfg.startListeningAutomatically;
			m_port.Text = m_cfg.PortNr;
			m_password.Text = m_cfg.getPassword();
			// Currencies are sorted by ISO code; each item shows the code and its symbol, and its
			// tag holds the code alone.
			foreach (KeyValuePair<string, CultureInfo> v_money in UIConverters.MoneySymbols.getAllIsoMoney().OrderBy(m => m.Key))
				m_currency.Items.Add(new ComboBoxItem(v_money.Key + " " + UIConverters.MoneySymbols.getCurrencySymbol(v_money.Key), v_money.Key));
			// If no item's tag matches the configured currency, FirstOrDefault yields null and
			// nothing is selected.
			m_currency.SelectedItem = m_currency.Items.Cast<ComboBoxItem>().FirstOrDefault(i => (string)i.Tag == CViewHelpers.currency(m_cfg));
			m_loading = false;
			refreshProfiles();
		}

		public void refreshProfiles()
		{
			m_profiles.Items.Clear();
			foreach (AppConfiguration.CProfile v_profile in m_cfg.Profiles)
				CViewHelpers.addItem(m_profiles, v_profile.UserName, v_profile.UserName, v_profile.DatabasePath, v_profile.UserName == m_cfg.CurrentUser ? "yes" : "");
		}

		/// <summary>
		/// The languages are gathered on another thread, so the list is filled when the view is shown.
		/// </summary>
		private void _fillLanguages()
		{
			List<CultureInfo> v_languages = m_cfg.getAvailableLanguages();
			// Null means the languages are not gathered yet, and a non-empty list means it was
			// filled earlier; both return, so the list is filled at most once.
			if (v_languages == null || m_language.Items.Count > 0)
				return;
			m_loading = true;
			// The empty tag stands for the system language and is also the fallback selection when
			// the stored language matches no item.
			m_language.Items.Add(new ComboBoxItem("(system)", ""));
			foreach (CultureInfo v_culture in v_languages)
				m_language.Items.Add(new ComboBoxItem(v_culture.NativeName, v_culture.Name));
			m_language.SelectedItem = m_language.Items.Cast<ComboBoxItem>().FirstOrDefault(i => (string)i.Tag == m_cfg.getLanguage()) ?? m_language.Items[0];
			m_loading = false;
		}

		private void OnAddProfileClick(object sender, EventArgs e)
		{
			string v_name = m_profile_name.Text.Trim(), v_path = m_profile_path.Text.Trim();
			// An empty name, an empty path or an existing profile name is ignored without a
			// message.
			if (v_name.Length == 0 || v_path.Length == 0 || m_cfg.Profiles.isProfileExisting(v_name))
				return;
			// A missing database file is created as a copy of the application's default database;
			// an existing file is used as it is.
			if (!File.Exists(v_path))
				File.Copy(AppConfiguration.getApplicationDefaultDatabase(), v_path);
			m_cfg.Profiles.addProfile(new AppConfiguration.CProfile { UserName = v_name, DatabasePath = v_path });
			// The first profile added becomes the current one.
			if (m_cfg.Profiles.size() == 1)
				m_cfg.CurrentUser = v_name;
			refreshProfiles();
		}

		private void OnRemoveProfileClick(object sender, EventArgs e)
		{
			// The tags are the user names that refreshProfiles gives each row.
			CViewHelpers.selectedTags<string>(m_profiles).ForEach(m_cfg.removeProfile);
			refreshProfiles();
		}

		private void OnCurrentProfileClick(object sender, EventArgs e)
		{
			// With several rows selected, the last one becomes current.
			CViewHelpers.selectedTags<string>(m_profiles).ForEach(p => m_cfg.CurrentUser = p);
			refreshProfiles();
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			// OverwritePrompt is off so an existing database can be picked; the path only fills
			// the box, and OnAddProfileClick uses it.
			using (SaveFileDialog v_dialog = new SaveFileDialog { Filter = "Database|*.mdb", OverwritePrompt = false })
			{
				if (v_dialog.ShowDialog(this) == DialogResult.OK)
					m_profile_path.Text = v_dialog.FileName;
			}
		}

		private void OnSettingChanged(object sender, EventArgs e)
		{
			if (m_loading)
				return;
			// Every setting is written back, not only the one whose control raised the event.
			m_cfg.setCheckForUpdates(m_check_updates.Checked);
			m_cfg.PriceFromStatistics = m_prices.Checked;
			m_cfg.startListeningAutomatically = m_listen.Checked;
			// The port is stored as typed, with no check that it is a number.
			m_cfg.PortNr = m_port.Text;
			m_cfg.setPassword(m_password.Text);
			if (m_currency.SelectedItem != null)
				m_cfg.DefaultCurrencyIso = (string)((ComboBoxItem)m_currency.SelectedItem).Tag;
			if (m_language.SelectedItem != null)
				m_cfg.setLanguage((string)((ComboBoxItem)m_language.SelectedItem).Tag);
		}

		private void OnVisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				_fillLanguages();
				refreshProfiles();
			}
		}
	}
}
