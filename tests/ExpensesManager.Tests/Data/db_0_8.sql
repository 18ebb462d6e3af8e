-- A database of format 0.8.0.0 for the conversion test: only the tables and columns 0.8 had, as the
-- converters imply them (no bank accounts, incomes, transfers, product order or scheduler statistics).
CREATE TABLE Config (Property TEXT PRIMARY KEY, Val TEXT);
CREATE TABLE Pictures (picture_id INTEGER PRIMARY KEY, picture BLOB);
CREATE TABLE Groups (group_id INTEGER PRIMARY KEY, group_name TEXT, comment TEXT, picture_id INTEGER);
CREATE TABLE Relations (Parent INTEGER, Child INTEGER,
  CONSTRAINT RelationsChild FOREIGN KEY (Child) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Localization (group_id INTEGER, [language] TEXT, group_name TEXT,
  CONSTRAINT LocalizationGroups FOREIGN KEY (group_id) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Generator (product_id INTEGER, month_quantity_max DOUBLE, only_integer BIT, month_quantity_min DOUBLE, price_min DOUBLE, price_max DOUBLE);
CREATE TABLE Persons (person_id INTEGER PRIMARY KEY, display_name TEXT, extra_data TEXT);
CREATE TABLE Transactions (operation_id INTEGER PRIMARY KEY, [date] DATETIME, comment TEXT, person_id INTEGER, scheduled BIT,
  CONSTRAINT PersonsTransactions FOREIGN KEY (person_id) REFERENCES Persons(person_id) ON UPDATE CASCADE);
CREATE TABLE Purchase (purchase_id INTEGER PRIMARY KEY, operation_id INTEGER, group_id INTEGER, amount REAL, price CURRENCY, comment TEXT,
  CONSTRAINT PurchaseTransactions FOREIGN KEY (operation_id) REFERENCES Transactions(operation_id) ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE Scheduled (id INTEGER PRIMARY KEY, transaction_id INTEGER, remind_before LONG,
  CONSTRAINT ScheduledTransactions FOREIGN KEY (transaction_id) REFERENCES Transactions(operation_id) ON UPDATE CASCADE ON DELETE CASCADE);
INSERT INTO Config VALUES ('Version', '0.8.0.0');
INSERT INTO Groups VALUES (1, 'Products', '', NULL), (2, 'Food', '', NULL), (3, 'Bread', '', NULL), (4, 'Milk', '', NULL);
INSERT INTO Relations VALUES (1, 2), (2, 3), (2, 4);
INSERT INTO Persons VALUES (1, 'Ann', '');
INSERT INTO Transactions VALUES (1, '2026-03-10 00:00:00', 'Shop', 1, 0);
INSERT INTO Purchase VALUES (1, 1, 3, 2, 1.5, '');
INSERT INTO Transactions VALUES (2, '2026-01-05 00:00:00', 'Rent', NULL, 1);
INSERT INTO Scheduled VALUES (1, 2, 3);
