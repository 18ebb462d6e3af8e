namespace ExpensesControls
{
	partial class AccountsPersonsDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_accounts_label = new System.Windows.Forms.Label();
			this.m_accounts = new System.Windows.Forms.ListView();
			this.m_account_name_label = new System.Windows.Forms.Label();
			this.m_account_name = new System.Windows.Forms.TextBox();
			this.m_account_bank_label = new System.Windows.Forms.Label();
			this.m_account_bank = new System.Windows.Forms.TextBox();
			this.m_account_number_label = new System.Windows.Forms.Label();
			this.m_account_number = new System.Windows.Forms.TextBox();
			this.m_account_owner_label = new System.Windows.Forms.Label();
			this.m_account_owner = new System.Windows.Forms.ComboBox();
			this.m_add_account = new System.Windows.Forms.Button();
			this.m_update_account = new System.Windows.Forms.Button();
			this.m_remove_account = new System.Windows.Forms.Button();
			this.m_persons_label = new System.Windows.Forms.Label();
			this.m_persons = new System.Windows.Forms.ListView();
			this.m_person_name_label = new System.Windows.Forms.Label();
			this.m_person_name = new System.Windows.Forms.TextBox();
			this.m_person_extra_label = new System.Windows.Forms.Label();
			this.m_person_extra = new System.Windows.Forms.TextBox();
			this.m_add_person = new System.Windows.Forms.Button();
			this.m_update_person = new System.Windows.Forms.Button();
			this.m_remove_person = new System.Windows.Forms.Button();
			this.m_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_accounts_label
			// 
			this.m_accounts_label.Location = new System.Drawing.Point(12, 11);
			this.m_accounts_label.Size = new System.Drawing.Size(200, 20);
			this.m_accounts_label.Text = "Bank accounts";
			this.m_accounts_label.Name = "m_accounts_label";
			// 
			// m_accounts
			// 
			this.m_accounts.FullRowSelect = true;
			this.m_accounts.HideSelection = false;
			this.m_accounts.View = System.Windows.Forms.View.Details;
			this.m_accounts.Location = new System.Drawing.Point(12, 32);
			this.m_accounts.Size = new System.Drawing.Size(460, 150);
			this.m_accounts.Name = "m_accounts";
			this.m_accounts.SelectedIndexChanged += new System.EventHandler(this.OnAccountSelected);
			// 
			// m_account_name_label
			// 
			this.m_account_name_label.Location = new System.Drawing.Point(12, 193);
			this.m_account_name_label.Size = new System.Drawing.Size(70, 20);
			this.m_account_name_label.Text = "Name:";
			this.m_account_name_label.Name = "m_account_name_label";
			// 
			// m_account_name
			// 
			this.m_account_name.Location = new System.Drawing.Point(84, 190);
			this.m_account_name.Size = new System.Drawing.Size(150, 20);
			this.m_account_name.Name = "m_account_name";
			// 
			// m_account_bank_label
			// 
			this.m_account_bank_label.Location = new System.Drawing.Point(244, 193);
			this.m_account_bank_label.Size = new System.Drawing.Size(70, 20);
			this.m_account_bank_label.Text = "Bank:";
			this.m_account_bank_label.Name = "m_account_bank_label";
			// 
			// m_account_bank
			// 
			this.m_account_bank.Location = new System.Drawing.Point(322, 190);
			this.m_account_bank.Size = new System.Drawing.Size(150, 20);
			this.m_account_bank.Name = "m_account_bank";
			// 
			// m_account_number_label
			// 
			this.m_account_number_label.Location = new System.Drawing.Point(12, 219);
			this.m_account_number_label.Size = new System.Drawing.Size(70, 20);
			this.m_account_number_label.Text = "Number:";
			this.m_account_number_label.Name = "m_account_number_label";
			// 
			// m_account_number
			// 
			this.m_account_number.Location = new System.Drawing.Point(84, 216);
			this.m_account_number.Size = new System.Drawing.Size(150, 20);
			this.m_account_number.Name = "m_account_number";
			// 
			// m_account_owner_label
			// 
			this.m_account_owner_label.Location = new System.Drawing.Point(244, 219);
			this.m_account_owner_label.Size = new System.Drawing.Size(70, 20);
			this.m_account_owner_label.Text = "Owner:";
			this.m_account_owner_label.Name = "m_account_owner_label";
			// 
			// m_account_owner
			// 
			this.m_account_owner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_account_owner.Location = new System.Drawing.Point(322, 216);
			this.m_account_owner.Size = new System.Drawing.Size(150, 21);
			this.m_account_owner.Name = "m_account_owner";
			// 
			// m_add_account
			// 
			this.m_add_account.Location = new System.Drawing.Point(230, 244);
			this.m_add_account.Size = new System.Drawing.Size(75, 24);
			this.m_add_account.Text = "Add";
			this.m_add_account.Name = "m_add_account";
			this.m_add_account.Click += new System.EventHandler(this.OnAddAccountClick);
			// 
			// m_update_account
			// 
			this.m_update_account.Location = new System.Drawing.Point(311, 244);
			this.m_update_account.Size = new System.Drawing.Size(75, 24);
			this.m_update_account.Text = "Change";
			this.m_update_account.Name = "m_update_account";
			this.m_update_account.Click += new System.EventHandler(this.OnUpdateAccountClick);
			// 
			// m_remove_account
			// 
			this.m_remove_account.Location = new System.Drawing.Point(392, 244);
			this.m_remove_account.Size = new System.Drawing.Size(80, 24);
			this.m_remove_account.Text = "Remove";
			this.m_remove_account.Name = "m_remove_account";
			this.m_remove_account.Click += new System.EventHandler(this.OnRemoveAccountClick);
			// 
			// m_persons_label
			// 
			this.m_persons_label.Location = new System.Drawing.Point(12, 283);
			this.m_persons_label.Size = new System.Drawing.Size(200, 20);
			this.m_persons_label.Text = "Persons";
			this.m_persons_label.Name = "m_persons_label";
			// 
			// m_persons
			// 
			this.m_persons.FullRowSelect = true;
			this.m_persons.HideSelection = false;
			this.m_persons.View = System.Windows.Forms.View.Details;
			this.m_persons.Location = new System.Drawing.Point(12, 304);
			this.m_persons.Size = new System.Drawing.Size(460, 120);
			this.m_persons.Name = "m_persons";
			this.m_persons.SelectedIndexChanged += new System.EventHandler(this.OnPersonSelected);
			// 
			// m_person_name_label
			// 
			this.m_person_name_label.Location = new System.Drawing.Point(12, 435);
			this.m_person_name_label.Size = new System.Drawing.Size(70, 20);
			this.m_person_name_label.Text = "Name:";
			this.m_person_name_label.Name = "m_person_name_label";
			// 
			// m_person_name
			// 
			this.m_person_name.Location = new System.Drawing.Point(84, 432);
			this.m_person_name.Size = new System.Drawing.Size(150, 20);
			this.m_person_name.Name = "m_person_name";
			// 
			// m_person_extra_label
			// 
			this.m_person_extra_label.Location = new System.Drawing.Point(244, 435);
			this.m_person_extra_label.Size = new System.Drawing.Size(70, 20);
			this.m_person_extra_label.Text = "Extra data:";
			this.m_person_extra_label.Name = "m_person_extra_label";
			// 
			// m_person_extra
			// 
			this.m_person_extra.Location = new System.Drawing.Point(322, 432);
			this.m_person_extra.Size = new System.Drawing.Size(150, 20);
			this.m_person_extra.Name = "m_person_extra";
			// 
			// m_add_person
			// 
			this.m_add_person.Location = new System.Drawing.Point(230, 460);
			this.m_add_person.Size = new System.Drawing.Size(75, 24);
			this.m_add_person.Text = "Add";
			this.m_add_person.Name = "m_add_person";
			this.m_add_person.Click += new System.EventHandler(this.OnAddPersonClick);
			// 
			// m_update_person
			// 
			this.m_update_person.Location = new System.Drawing.Point(311, 460);
			this.m_update_person.Size = new System.Drawing.Size(75, 24);
			this.m_update_person.Text = "Change";
			this.m_update_person.Name = "m_update_person";
			this.m_update_person.Click += new System.EventHandler(this.OnUpdatePersonClick);
			// 
			// m_remove_person
			// 
			this.m_remove_person.Location = new System.Drawing.Point(392, 460);
			this.m_remove_person.Size = new System.Drawing.Size(80, 24);
			this.m_remove_person.Text = "Remove";
			this.m_remove_person.Name = "m_remove_person";
			this.m_remove_person.Click += new System.EventHandler(this.OnRemovePersonClick);
			// 
			// m_close
			// 
			this.m_close.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_close.Location = new System.Drawing.Point(397, 500);
			this.m_close.Size = new System.Drawing.Size(75, 24);
			this.m_close.Text = "Close";
			this.m_close.Name = "m_close";
			// 
			// AccountsPersonsDialog
			// 
			this.CancelButton = this.m_close;
			this.ClientSize = new System.Drawing.Size(484, 536);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bank accounts and persons";
			this.Controls.Add(this.m_accounts_label);
			this.Controls.Add(this.m_accounts);
			this.Controls.Add(this.m_account_name_label);
			this.Controls.Add(this.m_account_name);
			this.Controls.Add(this.m_account_bank_label);
			this.Controls.Add(this.m_account_bank);
			this.Controls.Add(this.m_account_number_label);
			this.Controls.Add(this.m_account_number);
			this.Controls.Add(this.m_account_owner_label);
			this.Controls.Add(this.m_account_owner);
			this.Controls.Add(this.m_add_account);
			this.Controls.Add(this.m_update_account);
			this.Controls.Add(this.m_remove_account);
			this.Controls.Add(this.m_persons_label);
			this.Controls.Add(this.m_persons);
			this.Controls.Add(this.m_person_name_label);
			this.Controls.Add(this.m_person_name);
			this.Controls.Add(this.m_person_extra_label);
			this.Controls.Add(this.m_person_extra);
			this.Controls.Add(this.m_add_person);
			this.Controls.Add(this.m_update_person);
			this.Controls.Add(this.m_remove_person);
			this.Controls.Add(this.m_close);
			this.Name = "AccountsPersonsDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label m_accounts_label;
		private System.Windows.Forms.ListView m_accounts;
		private System.Windows.Forms.Label m_account_name_label;
		private System.Windows.Forms.TextBox m_account_name;
		private System.Windows.Forms.Label m_account_bank_label;
		private System.Windows.Forms.TextBox m_account_bank;
		private System.Windows.Forms.Label m_account_number_label;
		private System.Windows.Forms.TextBox m_account_number;
		private System.Windows.Forms.Label m_account_owner_label;
		private System.Windows.Forms.ComboBox m_account_owner;
		private System.Windows.Forms.Button m_add_account;
		private System.Windows.Forms.Button m_update_account;
		private System.Windows.Forms.Button m_remove_account;
		private System.Windows.Forms.Label m_persons_label;
		private System.Windows.Forms.ListView m_persons;
		private System.Windows.Forms.Label m_person_name_label;
		private System.Windows.Forms.TextBox m_person_name;
		private System.Windows.Forms.Label m_person_extra_label;
		private System.Windows.Forms.TextBox m_person_extra;
		private System.Windows.Forms.Button m_add_person;
		private System.Windows.Forms.Button m_update_person;
		private System.Windows.Forms.Button m_remove_person;
		private System.Windows.Forms.Button m_close;
	}
}
