/*
 * Resolves one pending occurrence by recording it in the scheduled statistics, which
 * PendingTransactionsCalculator filters out, so the date is not offered again. Accepting first
 * copies the transaction onto the execution date and links the new id; cancelling records 0 as the
 * transaction id.
 */
namespace CommonClasses
{
    public class PendingTransactionsManipulator
    {
        private readonly CDatabaseManipulator m_dbman;
        private readonly TransactionReplicator m_transaction_replicator;

        public PendingTransactionsManipulator(CDatabaseManipulator _dbman)
        {
            m_dbman = _dbman;
            m_transaction_replicator = new TransactionReplicator(_dbman);
        }

        public void acceptAndAdd(PendingTransactionsCalculator.PendingTransaction pendingTransaction)
        {
            uint replicatedTransactionId = m_transaction_replicator.replicateTransaction(pendingTransaction.Transaction, pendingTransaction.ExecutionDate);
            m_dbman.addScheduledStatistic(pendingTransaction.ScheduledTransaction.ScheduledId, replicatedTransactionId, pendingTransaction.ExecutionDate);
        }

        public void cancelAndAdd(PendingTransactionsCalculator.PendingTransaction pendingTransaction)
        {
            m_dbman.addScheduledStatistic(pendingTransaction.ScheduledTransaction.ScheduledId, 0u, pendingTransaction.ExecutionDate);
        }
    }
}
