/*
 * Declares the operations for adding, editing and removing transactions; scheduled ones carry a
 * period string and a Reminder.
 */
using System.Collections.Generic;
using MobileCommonClasses;

namespace CommonClasses
{
    public interface ITransactionManipulator
    {
        bool editTransaction(uint transid, bool scheduled, ref string period, ref Reminder reminder);
        void removeTransactions(IEnumerable<uint> transactions);
        uint addTransaction(bool scheduled, out string period, out Reminder reminder);
    }
}
