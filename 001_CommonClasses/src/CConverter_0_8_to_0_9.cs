using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.Common;
using CommonClasses;

namespace CommonClasses
{
    /// <summary>
    /// The version pair here matches the pair passed to the base constructor below.
    /// </summary>
    [DBConverter("0.8.0.0", "0.9.0.0")]
    public class CConverter_0_8_to_0_9 : CDatabaseVersionConverter.CConverterDBBase
    {

        public CConverter_0_8_to_0_9()
            : base(new System.Version("0.8.0.0"), new System.Version("0.9.0.0"))
        {
        }

        protected override void _convert(CDatabaseManipulator _db)
        {
            // The old key is swapped for one that adds ON DELETE SET NULL, so deleting a person
            // clears person_id on that person's transactions; _reverse restores the old key with
            // only ON UPDATE CASCADE.
            ExecuteCommand(_db, "ALTER TABLE Transactions DROP CONSTRAINT PersonsTransactions");
            ExecuteCommand(_db, "ALTER TABLE Transactions ADD CONSTRAINT PersonsTransactions_FK FOREIGN KEY (person_id) REFERENCES Persons(person_id) ON UPDATE CASCADE ON DELETE SET NULL");

            // BankAccounts has to exist before Transactions and Income can reference Account_ID;
            // COUNTER makes Account_ID auto-numbered.
            ExecuteCommand(_db, "CREATE TABLE BankAccounts (" + 
                                    "Account_ID COUNTER CONSTRAINT BankAccounts_Constraint1 PRIMARY KEY,"+
                                    "Bank_Name TEXT, Bank_Account TEXT, Alias_Name TEXT, Person_ID INTEGER)");

            ExecuteCommand(_db, "ALTER TABLE BankAccounts ADD "+
                                    "CONSTRAINT BankAccounts_PersonFK0 FOREIGN KEY (Person_ID) REFERENCES Persons(person_id) ON UPDATE CASCADE ON DELETE SET NULL");

            // The column is a plain nullable INTEGER, so existing transactions start with no bank
            // account.
            ExecuteCommand(_db, "ALTER TABLE Transactions ADD COLUMN BankAccount_ID INTEGER");

            ExecuteCommand(_db, "ALTER TABLE Transactions ADD " +
                                    "CONSTRAINT Transactions_bankaccount0 FOREIGN KEY (BankAccount_ID) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE SET NULL");


            // date is bracketed because it is a reserved word in Jet SQL.
            ExecuteCommand(_db, "CREATE TABLE Income ("+
                                    "Income_ID COUNTER CONSTRAINT Income_PK PRIMARY KEY, "+
                                    "BankAccount_ID INTEGER, IncomeValue DOUBLE, Person_ID INTEGER, "+
                                    "[date] DATETIME, Transparent BIT, Description TEXT )");

            ExecuteCommand(_db, "ALTER TABLE Income ADD CONSTRAINT " +
                                    "Income_BankAccountFK0 FOREIGN KEY (BankAccount_ID) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE SET NULL");
            ExecuteCommand(_db, "ALTER TABLE Income ADD CONSTRAINT " +
                                    "Income_PersonFK0 FOREIGN KEY (Person_ID) REFERENCES Persons(person_id) ON UPDATE CASCADE ON DELETE SET NULL");
        }

        /// <summary>
        /// Income's keys and table go first, then the Transactions bank-account key and column,
        /// then BankAccounts once nothing references it, and last the 0.8 person key.
        /// </summary>
        protected override void _reverse(CDatabaseManipulator _db)
        {
            ExecuteCommand(_db, "ALTER TABLE Income DROP CONSTRAINT Income_PersonFK0");
            ExecuteCommand(_db, "ALTER TABLE Income DROP CONSTRAINT Income_BankAccountFK0");
            ExecuteCommand(_db, "DROP TABLE Income");

            ExecuteCommand(_db, "ALTER TABLE Transactions DROP CONSTRAINT Transactions_bankaccount0");
            // The foreign key on this column is dropped first, so no constraint still refers to
            // the column when it is removed.
            ExecuteCommand(_db, "ALTER TABLE Transactions DROP COLUMN BankAccount_ID");

            // BankAccounts_PersonFK0 is not dropped separately and is expected to go with the
            // table.
            ExecuteCommand(_db, "DROP TABLE BankAccounts");

            ExecuteCommand(_db, "ALTER TABLE Transactions DROP CONSTRAINT PersonsTransactions_FK");
            // The key is restored under its 0.8 name, which _convert drops when run again.
            ExecuteCommand(_db, "ALTER TABLE Transactions ADD CONSTRAINT PersonsTransactions FOREIGN KEY (person_id) REFERENCES Persons(person_id) ON UPDATE CASCADE");
        }

    }
}
