/*
 * A cached store transaction with product and transaction ids and its API request message; it is
 * processed with an IAPIRequestObserver and has a separate handled notification.
 */
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.CurrencyShop
{
    public interface ICachedTransaction
    {
        string ProductId { get; }
        string TransactionId { get; }
        SelfDescribingProtobufMessage ApiRequestMessage { get; }
        void Process(IAPIRequestObserver observer);
        void HandleTransactionProcessed();
    }
}
