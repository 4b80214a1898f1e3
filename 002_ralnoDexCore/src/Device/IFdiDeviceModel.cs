/*
 * Declares device browse, subscribe, read and write as Begin/End pairs in the .NET asynchronous
 * pattern. Each Begin call returns an IAsyncResult that is passed to the matching End call to get
 * the result, and browse, read and write can also be cancelled with that handle. EndSubscribe
 * yields a DpiSubscriptionId that BeginUnsubscribe later takes, and changes arrive through the
 * DpiDataChangeCallback given at subscribe time.
 */
using System;
using ralnoDex.Core.Common;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Device
{
    /// <summary>
    /// Device interface used to talk with Device component.
    /// </summary>
    public interface IFdiDeviceModel
    {
        IAsyncResult BeginBrowse(DpiNodeSpecifier nodeToBrowse, AsyncCallback asyncCallback, object state);
        DpiList<DpiBrowseResult> EndBrowse(IAsyncResult asyncResult);
        void CancelBrowse(IAsyncResult asyncResult);

        IAsyncResult BeginSubscribe(uint updateRate, DpiList<SubscribeItemSpecifier> itemsToSubscribe, DpiDataChangeCallback dataChangeCallback, AsyncCallback asyncCallback, object asyncState);
        DpiSubscriptionId EndSubscribe(IAsyncResult asyncResult);

        IAsyncResult BeginUnsubscribe(DpiSubscriptionId subscriptionId, AsyncCallback asyncCallback, object asyncState);
        bool EndUnsubcribe(IAsyncResult asyncResult);

        IAsyncResult BeginRead(OperationContext context, DpiList<ReadSpecifier> itemsToRead, bool returnInnerErrorInfo, uint maxAge, AsyncCallback callback, object asyncState);
        DpiList<ReadResult> EndRead(IAsyncResult asyncResult);
        void CancelRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(OperationContext context, DpiList<WriteSpecifier> variablesToWrite, bool returnInnerErrorInfo, AsyncCallback callback, object asyncState);
        DpiList<WriteResult> EndWrite(IAsyncResult asyncResult);
        void CancelWrite(IAsyncResult asyncResult);
    }
}
