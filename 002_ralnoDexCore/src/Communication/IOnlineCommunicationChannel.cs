/*
 * Online channel that runs request/response transactions in Begin/End form. A pending transaction
 * can be cancelled with the IAsyncResult its BeginTransaction call returned.
 */
using ralnoDex.DataTypes.Communication;
using System;

namespace ralnoDex.Core.Communication
{
    public interface IOnlineCommunicationChannel : ICommunicationChannel, IDisposable
    {
        IAsyncResult BeginTransaction(TransactionRequest transactionRequest, AsyncCallback asyncCallback, object asyncState = null);
        TransactionResponse EndTransaction(IAsyncResult asyncResult);
        void CancelTransaction(IAsyncResult asyncResult);
    }
}
