namespace ExpensesControls
{
	partial class ConfigurationControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_profiles_label = new System.Windows.Forms.Label();
			this.m_profiles = new System.Windows.Forms.ListView();
			this.m_current_profile = new System.Windows.Forms.Button();
			this.m_remove_profile = new System.Windows.Forms.Button();
			this.m_profile_name_label = new System.Windows.Forms.Label();
			this.m_profile_name = new System.Windows.Forms.TextBox();
			this.m_profile_path_label = new System.Windows.Forms.Label();
			this.m_profile_path = new System.Windows.Forms.TextBox();
			this.m_browse = new System.Windows.Forms.Button();
			this.m_add_profile = new System.Windows.Forms.Button();
			this.m_language_label = new System.Windows.Forms.Label();
			this.m_language = new System.Windows.Forms.ComboBox();
			this.m_currency_label = new System.Windows.Forms.Label();
			this.m_currency = new System.Windows.Forms.ComboBox();
			this.m_check_updates = new System.Windows.Forms.CheckBox();
			this.m_prices = new System.Windows.Forms.CheckBox();
			this.m_port_label = new System.Windows.Forms.Label();
			this.m_port = new System.Windows.Forms.TextBox();
			this.m_password_label = new System.Windows.Forms.Label();
			this.m_password = new System.Windows.Forms.TextBox();
			this.m_listen = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// m_profiles_label
			// 
			this.m_profiles_label.Location = new System.Drawing.Point(8, 11);
			this.m_profiles_label.Size = new System.Drawing.Size(400, 20);
			this.m_profiles_label.Text = "Profiles (the current one is used at the next start)";
			this.m_profiles_label.Name = "m_profiles_label";
			// 
			// m_profiles
			// 
			this.m_profiles.FullRowSelect = true;
			this.m_profiles.HideSelection = false;
			this.m_profiles.View = System.Windows.Forms.View.Details;
			this.m_profiles.Location = new System.Drawing.Point(8, 32);
			this.m_profiles.Size = new System.Drawing.Size(500, 110);
			this.m_profiles.Name = "m_profiles";
			// 
			// m_current_profile
			// 
			this.m_current_profile.Location = new System.Drawing.Point(514, 32);
			this.m_current_profile.Size = new System.Drawing.Size(90, 24);
			this.m_current_profile.Text = "Make current";
			this.m_current_profile.Name = "m_current_profile";
			this.m_current_profile.Click += new System.EventHandler(this.OnCurrentProfileClick);
			// 
			// m_remove_profile
			// 
			this.m_remove_profile.Location = new System.Drawing.Point(514, 62);
			this.m_remove_profile.Size = new System.Drawing.Size(90, 24);
			this.m_remove_profile.Text = "Remove";
			this.m_remove_profile.Name = "m_remove_profile";
			this.m_remove_profile.Click += new System.EventHandler(this.OnRemoveProfileClick);
			// 
			// m_profile_name_label
			// 
			this.m_profile_name_label.Location = new System.Drawing.Point(8, 153);
			this.m_profile_name_label.Size = new System.Drawing.Size(60, 20);
			this.m_profile_name_label.Text = "Name:";
			this.m_profile_name_label.Name = "m_profile_name_label";
			// 
			// m_profile_name
			// 
			this.m_profile_name.Location = new System.Drawing.Point(70, 150);
			this.m_profile_name.Size = new System.Drawing.Size(120, 20);
			this.m_profile_name.Name = "m_profile_name";
			// 
			// m_profile_path_label
			// 
			this.m_profile_path_label.Location = new System.Drawing.Point(196, 153);
			this.m_profile_path_label.Size = new System.Drawing.Size(60, 20);
			this.m_profile_path_label.Text = "Database:";
			this.m_profile_path_label.Name = "m_profile_path_label";
			// 
			// m_profile_path
			// 
			this.m_profile_path.Location = new System.Drawing.Point(258, 150);
			this.m_profile_path.Size = new System.Drawing.Size(170, 20);
			this.m_profile_path.Name = "m_profile_path";
			// 
			// m_browse
			// 
			this.m_browse.Location = new System.Drawing.Point(432, 148);
			this.m_browse.Size = new System.Drawing.Size(75, 24);
			this.m_browse.Text = "Browse...";
			this.m_browse.Name = "m_browse";
			this.m_browse.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// m_add_profile
			// 
			this.m_add_profile.Location = new System.Drawing.Point(514, 148);
			this.m_add_profile.Size = new System.Drawing.Size(90, 24);
			this.m_add_profile.Text = "Add profile";
			this.m_add_profile.Name = "m_add_profile";
			this.m_add_profile.Click += new System.EventHandler(this.OnAddProfileClick);
			// 
			// m_language_label
			// 
			this.m_language_label.Location = new System.Drawing.Point(8, 189);
			this.m_language_label.Size = new System.Drawing.Size(110, 20);
			this.m_language_label.Text = "Language:";
			this.m_language_label.Name = "m_language_label";
			// 
			// m_language
			// 
			this.m_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_language.Location = new System.Drawing.Point(120, 186);
			this.m_language.Size = new System.Drawing.Size(200, 21);
			this.m_language.Name = "m_language";
			this.m_language.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// m_currency_label
			// 
			this.m_currency_label.Location = new System.Drawing.Point(8, 217);
			this.m_currency_label.Size = new System.Drawing.Size(110, 20);
			this.m_currency_label.Text = "Currency:";
			this.m_currency_label.Name = "m_currency_label";
			// 
			// m_currency
			// 
			this.m_currency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_currency.Location = new System.Drawing.Point(120, 214);
			this.m_currency.Size = new System.Drawing.Size(200, 21);
			this.m_currency.Name = "m_currency";
			this.m_currency.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// m_check_updates
			// 
			this.m_check_updates.Location = new System.Drawing.Point(120, 242);
			this.m_check_updates.Size = new System.Drawing.Size(300, 20);
			this.m_check_updates.Text = "Check for updates at start";
			this.m_check_updates.Name = "m_check_updates";
			this.m_check_updates.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// m_prices
			// 
			this.m_prices.Location = new System.Drawing.Point(120, 266);
			this.m_prices.Size = new System.Drawing.Size(300, 20);
			this.m_prices.Text = "Propose amounts and prices from statistics";
			this.m_prices.Name = "m_prices";
			this.m_prices.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// m_port_label
			// 
			this.m_port_label.Location = new System.Drawing.Point(8, 299);
			this.m_port_label.Size = new System.Drawing.Size(110, 20);
			this.m_port_label.Text = "Exchange port:";
			this.m_port_label.Name = "m_port_label";
			// 
			// m_port
			// 
			this.m_port.Location = new System.Drawing.Point(120, 296);
			this.m_port.Size = new System.Drawing.Size(80, 20);
			this.m_port.Name = "m_port";
			this.m_port.TextChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// m_password_label
			// 
			this.m_password_label.Location = new System.Drawing.Point(8, 327);
			this.m_password_label.Size = new System.Drawing.Size(110, 20);
			this.m_password_label.Text = "Phone password:";
			this.m_password_label.Name = "m_password_label";
			// 
			// m_password
			// 
			this.m_password.UseSystemPasswordChar = true;
			this.m_password.Location = new System.Drawing.Point(120, 324);
			this.m_password.Size = new System.Drawing.Size(160, 20);
			this.m_password.Name = "m_password";
			this.m_password.TextChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// m_listen
			// 
			this.m_listen.Location = new System.Drawing.Point(120, 350);
			this.m_listen.Size = new System.Drawing.Size(300, 20);
			this.m_listen.Text = "Listen for the phone at start";
			this.m_listen.Name = "m_listen";
			this.m_listen.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
			// 
			// ConfigurationControl
			// 
			this.Size = new System.Drawing.Size(620, 400);
			this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
			this.Controls.Add(this.m_profiles_label);
			this.Controls.Add(this.m_profiles);
			this.Controls.Add(this.m_current_profile);
			this.Controls.Add(this.m_remove_profile);
			this.Controls.Add(this.m_profile_name_label);
			this.Controls.Add(this.m_profile_name);
			this.Controls.Add(this.m_profile_path_label);
			this.Controls.Add(this.m_profile_path);
			this.Controls.Add(this.m_browse);
			this.Controls.Add(this.m_add_profile);
			this.Controls.Add(this.m_language_label);
			this.Controls.Add(this.m_language);
			this.Controls.Add(this.m_currency_label);
			this.Controls.Add(this.m_currency);
			this.Controls.Add(this.m_check_updates);
			this.Controls.Add(this.m_prices);
			this.Controls.Add(this.m_port_label);
			this.Controls.Add(this.m_port);
			this.Controls.Add(this.m_password_label);
			this.Controls.Add(this.m_password);
			this.Controls.Add(this.m_listen);
			this.Name = "ConfigurationControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_profiles_label;
		private System.Windows.Forms.ListView m_profiles;
		private System.Windows.Forms.Button m_current_profile;
		private System.Windows.Forms.Button m_remove_profile;
		private System.Windows.Forms.Label m_profile_name_label;
		private System.Windows.Forms.TextBox m_profile_name;
		private System.Windows.Forms.Label m_profile_path_label;
		private System.Windows.Forms.TextBox m_profile_path;
		private System.Windows.Forms.Button m_browse;
		private System.Windows.Forms.Button m_add_profile;
		private System.Windows.Forms.Label m_language_label;
		private System.Windows.Forms.ComboBox m_language;
		private System.Windows.Forms.Label m_currency_label;
		private System.Windows.Forms.ComboBox m_currency;
		private System.Windows.Forms.CheckBox m_check_updates;
		private System.Windows.Forms.CheckBox m_prices;
		private System.Windows.Forms.Label m_port_label;
		private System.Windows.Forms.TextBox m_port;
		private System.Windows.Forms.Label m_password_label;
		private System.Windows.Forms.TextBox m_password;
		private System.Windows.Forms.CheckBox m_listen;
	}
}
