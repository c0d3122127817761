/*
 * A collection of cached transactions with get and remove by transaction id and add by object,
 * plus reading all entries and writing the collection out.
 */
using System.Collections.Generic;


namespace Belsavel.CurrencyShop
{
    public interface ICachedTransactionList
    {
        ICachedTransaction GetCachedTransaction(string transactionId);
        void AddCachedTransaction(ICachedTransaction cachedTransaction);
        void RemoveCachedTransaction(string transactionId);
        IEnumerable<ICachedTransaction> ReadCachedTransactions();
        void WriteCachedTransactions();
    }
}
