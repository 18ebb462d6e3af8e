using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.Common;
using CommonClasses;

namespace CommonClasses
{
    [DBConverter("1.0.0.1", "1.0.0.2")]
    public class CConverter_1_0_0_1_to_1_0_0_2 : CDatabaseVersionConverter.CConverterDBBase
    {
        public CConverter_1_0_0_1_to_1_0_0_2()
            : base(new Version("1.0.0.1"), new Version("1.0.0.2"))
        {
        }

        protected override void _convert(CDatabaseManipulator _db)
        {
            ExecuteCommand(_db, "ALTER TABLE Transactions ADD COLUMN Pending BIT");
            // Values in remind_before are lost; _reverse re-adds the column as an empty LONG.
            ExecuteCommand(_db, "ALTER TABLE Scheduled DROP COLUMN remind_before");
            ExecuteCommand(_db, "ALTER TABLE Scheduled ADD COLUMN Pattern TEXT");
            ExecuteCommand(_db, "ALTER TABLE Scheduled ADD COLUMN Reminder TEXT");
            ExecuteCommand(_db, "CREATE TABLE SchedulerStat (Stat_Id COUNTER CONSTRAINT Transfers_ConstraintPK PRIMARY KEY, ScheduledId INTEGER, TransactionId INTEGER, [date] DATETIME)");
            // Deleting a transaction keeps its SchedulerStat rows but nulls their TransactionId,
            // while deleting a scheduled entry deletes its rows through the CASCADE key below.
            ExecuteCommand(_db, "ALTER TABLE SchedulerStat ADD CONSTRAINT SchedulerStat_Constraint1 FOREIGN KEY ([TransactionId]) REFERENCES Transactions(operation_id) ON UPDATE CASCADE ON DELETE SET NULL");
            ExecuteCommand(_db, "ALTER TABLE SchedulerStat ADD CONSTRAINT SchedulerStat_Constraint2 FOREIGN KEY ([ScheduledId]) REFERENCES Scheduled(id) ON UPDATE CASCADE ON DELETE CASCADE");
        }

        protected override void _reverse(CDatabaseManipulator _db)
        {
            // Both keys are dropped before the table, in the reverse of the order they were added.
            ExecuteCommand(_db, "ALTER TABLE SchedulerStat DROP CONSTRAINT SchedulerStat_Constraint2");
            ExecuteCommand(_db, "ALTER TABLE SchedulerStat DROP CONSTRAINT SchedulerStat_Constraint1");
            ExecuteCommand(_db, "DROP TABLE SchedulerStat");
            ExecuteCommand(_db, "ALTER TABLE Scheduled DROP COLUMN Reminder");
            ExecuteCommand(_db, "ALTER TABLE Scheduled DROP COLUMN Pattern");
            ExecuteCommand(_db, "ALTER TABLE Scheduled ADD COLUMN remind_before LONG");
            ExecuteCommand(_db, "ALTER TABLE Transactions DROP COLUMN Pending");
        }
    }
}
