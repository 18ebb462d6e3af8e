/*
 * For each scheduled transaction in the database, expands its recurrence pattern into execution
 * dates, removes dates already recorded in its scheduled statistics, and returns the remaining
 * dates whose reminder date has arrived by CurrentDate. Schedules with no remaining dates are
 * collected as outdated. Outdated runs calculate on first access only, and each calculate clears
 * and refills that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data.Common;

using RecurrenceGenerator;

namespace CommonClasses
{
    public class PendingTransactionsCalculator
    {
        private readonly CDatabaseManipulator m_dbman;
        private DateTime m_currentDate;
        private readonly List<CDatabaseManipulator.ScheduledTransaction> m_outdated = new List<CDatabaseManipulator.ScheduledTransaction>();
        private bool m_was_calculated;

        public DateTime CurrentDate
        {
            set { m_currentDate = value; }
            get { return m_currentDate; }
        }

        /// <summary>
        /// After the first calculation this returns the stored list even if CurrentDate has
        /// changed; calling calculate refreshes it.
        /// </summary>
        public List<CDatabaseManipulator.ScheduledTransaction> Outdated
        {
            get
            {
                if (!m_was_calculated)
                {
                    calculate();
                }
                return m_outdated;
            }
        }

        public PendingTransactionsCalculator(CDatabaseManipulator _dbman)
        {
            m_dbman = _dbman;
            // Date only, so reminder dates are compared against midnight today.
            CurrentDate = DateTime.Now.Date;
        }

        public List<PendingTransaction> calculate()
        {
            m_outdated.Clear();
            List<PendingTransaction> lcalculated_transactions = new List<PendingTransaction>();
            List<CDatabaseManipulator.ScheduledTransaction> lall = m_dbman.getAllScheduledTransactions();
            foreach (CDatabaseManipulator.ScheduledTransaction tr in lall)
            {
                lcalculated_transactions.AddRange(calculateForSingleTransaction(tr));
            }

            m_was_calculated = true;
            return lcalculated_transactions;
        }

        /// <summary>
        /// True when the date the reminder gives for this execution date is on or before
        /// CurrentDate. With an execution on the 10th, a reminder giving the 8th and a current date
        /// of the 9th, the occurrence is pending.
        /// </summary>
        bool showPendingNotify(CDatabaseManipulator.ScheduledTransaction scheduled, DateTime executionDate)
        {
            var showDate = scheduled.Reminder.calculate(executionDate);
            return showDate.CompareTo(m_currentDate) <= 0;
        }

        List<DateTime> calculateExecutionDates(CDatabaseManipulator.ScheduledTransaction scheduledTransaction)
        {
            RecurrenceValues recurrenceValues = RecurrenceHelper.GetRecurrenceValues(scheduledTransaction.Pattern);
            return recurrenceValues.Values;
        }

        List<DateTime> filterExecutionDatesToNotUsed(CDatabaseManipulator.ScheduledTransaction scheduledTransaction, List<DateTime> executionDates)
        {
            // Dates match only by exact DateTime equality, time included; duplicate statistic
            // dates would make ToDictionary throw ArgumentException.
            var statistics = m_dbman.getScheduledStatistics(scheduledTransaction.ScheduledId).ToDictionary(x => x);
            return executionDates.FindAll(x => !statistics.ContainsKey(x));
        }

        IEnumerable<PendingTransaction> calculateForSingleTransaction(CDatabaseManipulator.ScheduledTransaction scheduledTransaction)
        {
            List<PendingTransaction> calculated_transactions = new List<PendingTransaction>();

            CDatabaseManipulator.CTransactionInfo transaction_info = m_dbman.getTransactionInfoByID(scheduledTransaction.TransactionId);

            var executionDates = filterExecutionDatesToNotUsed(scheduledTransaction, calculateExecutionDates(scheduledTransaction));

            // Future dates whose reminder is not yet due keep a schedule off this list even though
            // none of them is returned.
            if (executionDates.Count == 0)
                m_outdated.Add(scheduledTransaction);

            foreach (DateTime dt in executionDates)
            {
                if (showPendingNotify(scheduledTransaction, dt))
                {
                    PendingTransaction newEvent = new PendingTransaction();
                    newEvent.ExecutionDate = dt;
                    newEvent.ScheduledTransaction = scheduledTransaction;
                    newEvent.Transaction = transaction_info;
                    calculated_transactions.Add(newEvent);
                }
            }

            return calculated_transactions;
        }

        public class PendingTransaction
        {
            public CDatabaseManipulator.ScheduledTransaction ScheduledTransaction { get; set; }
            public DateTime ExecutionDate { get; set; }
            public CDatabaseManipulator.CTransactionInfo Transaction { get; set; }
        }
    }
}
