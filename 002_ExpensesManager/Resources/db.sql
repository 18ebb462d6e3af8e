-- The default database (format 1.0.0.3) as the Jet stand-in (stubs/JetOleDb) stores it in SQLite.
-- The build makes Resources/db.mdb from it; the tests make their databases from it.
CREATE TABLE Config (Property TEXT PRIMARY KEY, Val TEXT);
CREATE TABLE Pictures (picture_id INTEGER PRIMARY KEY, picture BLOB);
CREATE TABLE Groups (group_id INTEGER PRIMARY KEY, group_name TEXT, comment TEXT, picture_id INTEGER,
  CONSTRAINT GroupsPictures FOREIGN KEY (picture_id) REFERENCES Pictures(picture_id) ON UPDATE CASCADE ON DELETE SET NULL);
CREATE TABLE Relations (Parent INTEGER, Child INTEGER,
  CONSTRAINT RelationsParent FOREIGN KEY (Parent) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE,
  CONSTRAINT RelationsChild FOREIGN KEY (Child) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Localization (group_id INTEGER, [language] TEXT, group_name TEXT,
  CONSTRAINT LocalizationGroups FOREIGN KEY (group_id) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE ProductOrder (group_id INTEGER CONSTRAINT ProductOrder_ConstraintPK PRIMARY KEY, [order] INTEGER,
  CONSTRAINT ProductOrder_Constraint1 FOREIGN KEY ([group_id]) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Generator (product_id INTEGER, month_quantity_max DOUBLE, only_integer BIT, month_quantity_min DOUBLE, price_min DOUBLE, price_max DOUBLE,
  CONSTRAINT GeneratorGroups FOREIGN KEY (product_id) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Persons (person_id INTEGER PRIMARY KEY, display_name TEXT, extra_data TEXT);
CREATE TABLE BankAccounts (Account_ID INTEGER CONSTRAINT BankAccounts_Constraint1 PRIMARY KEY, Bank_Name TEXT, Bank_Account TEXT, Alias_Name TEXT, Person_ID INTEGER,
  CONSTRAINT BankAccounts_PersonFK0 FOREIGN KEY (Person_ID) REFERENCES Persons(person_id) ON UPDATE CASCADE ON DELETE SET NULL);
CREATE TABLE Transactions (operation_id INTEGER PRIMARY KEY, [date] DATETIME, comment TEXT, person_id INTEGER, scheduled BIT, BankAccount_ID INTEGER, Pending BIT,
  CONSTRAINT PersonsTransactions_FK FOREIGN KEY (person_id) REFERENCES Persons(person_id) ON UPDATE CASCADE ON DELETE SET NULL,
  CONSTRAINT Transactions_bankaccount0 FOREIGN KEY (BankAccount_ID) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE SET NULL);
CREATE TABLE Purchase (purchase_id INTEGER PRIMARY KEY, operation_id INTEGER, group_id INTEGER, amount REAL, price CURRENCY, comment TEXT,
  CONSTRAINT PurchaseTransactions FOREIGN KEY (operation_id) REFERENCES Transactions(operation_id) ON UPDATE CASCADE ON DELETE CASCADE,
  CONSTRAINT PurchaseGroups FOREIGN KEY (group_id) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Income (Income_ID INTEGER CONSTRAINT Income_PK PRIMARY KEY, BankAccount_ID INTEGER, IncomeValue DOUBLE, Person_ID INTEGER, [date] DATETIME, Transparent BIT, Description TEXT,
  CONSTRAINT Income_BankAccountFK0 FOREIGN KEY (BankAccount_ID) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE SET NULL,
  CONSTRAINT Income_PersonFK0 FOREIGN KEY (Person_ID) REFERENCES Persons(person_id) ON UPDATE CASCADE ON DELETE SET NULL);
CREATE TABLE Transfers (Transfer_Id INTEGER CONSTRAINT Transfers_ConstraintPK PRIMARY KEY, description TEXT, [from] INTEGER, [to] INTEGER, [money] DOUBLE, [date] DATETIME,
  CONSTRAINT Transactions_ConstraintFrom FOREIGN KEY ([from]) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE CASCADE,
  CONSTRAINT Transactions_ConstraintTo FOREIGN KEY ([to]) REFERENCES BankAccounts(Account_ID) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Scheduled (id INTEGER PRIMARY KEY, transaction_id INTEGER, Pattern TEXT, Reminder TEXT,
  CONSTRAINT ScheduledTransactions FOREIGN KEY (transaction_id) REFERENCES Transactions(operation_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE SchedulerStat (Stat_Id INTEGER CONSTRAINT Transfers_ConstraintPK PRIMARY KEY, ScheduledId INTEGER, TransactionId INTEGER, [date] DATETIME,
  CONSTRAINT SchedulerStat_Constraint1 FOREIGN KEY ([TransactionId]) REFERENCES Transactions(operation_id) ON UPDATE CASCADE ON DELETE SET NULL,
  CONSTRAINT SchedulerStat_Constraint2 FOREIGN KEY ([ScheduledId]) REFERENCES Scheduled(id) ON UPDATE CASCADE ON DELETE CASCADE);

INSERT INTO Config VALUES ('Version', '1.0.0.3');
INSERT INTO Groups VALUES (1, 'Products', 'All products', NULL);
INSERT INTO Groups VALUES (2, 'Food', 'Things to eat and drink', NULL);
INSERT INTO Groups VALUES (3, 'Bread', '', NULL);
INSERT INTO Groups VALUES (4, 'Milk', '', NULL);
INSERT INTO Groups VALUES (5, 'Home', 'Household', NULL);
INSERT INTO Groups VALUES (6, 'Electricity', '', NULL);
INSERT INTO Groups VALUES (7, 'Transport', '', NULL);
INSERT INTO Groups VALUES (8, 'Fuel', '', NULL);
INSERT INTO Relations VALUES (1, 2), (2, 3), (2, 4), (1, 5), (5, 6), (1, 7), (7, 8);
INSERT INTO ProductOrder VALUES (2, 1), (3, 1), (4, 2), (5, 2), (6, 1), (7, 3), (8, 1);
INSERT INTO Generator VALUES (3, 30, 1, 10, 1.5, 4), (4, 20, 1, 5, 0.8, 2.5), (6, 1, 1, 1, 40, 120), (8, 8, 1, 2, 30, 70);
