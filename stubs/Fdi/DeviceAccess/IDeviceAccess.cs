// Stands in for the FDI host's device-access interfaces (namespace Fdi.DeviceAccess): device model (browse, read,
// write, subscriptions), access control (locks) and direct access (protocol transfers as XML), as ralnoDex.Service
// calls them. Each Begin* invokes its callback once; the matching End* then returns the result or throws.
using System;

namespace Fdi.DeviceAccess
{
    public interface IDeviceAccess
    {
        IDeviceModelServices DeviceModel { get; }
        IAccessControl AccessControl { get; }
        IDirectAccess DirectAccess { get; }
    }

    public delegate void DataChangeCallback(SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values);

    public interface IDeviceModelServices
    {
        IAsyncResult BeginBrowse(NodeSpecifier nodeToBrowse, AsyncCallback asyncCallback, object asyncState);
        FdiList<BrowseResult> EndBrowse(IAsyncResult asyncResult);
        void CancelBrowse(IAsyncResult asyncResult);

        IAsyncResult BeginRead(FdiList<ReadSpecifier> itemsToRead, bool returnInnerErrorInfo, uint maxAge, AsyncCallback asyncCallback, object asyncState);
        FdiList<ReadResult> EndRead(IAsyncResult asyncResult);
        void CancelRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(FdiList<WriteSpecifier> itemsToWrite, bool returnInnerErrorInfo, AsyncCallback asyncCallback, object asyncState);
        FdiList<WriteResult> EndWrite(IAsyncResult asyncResult);
        void CancelWrite(IAsyncResult asyncResult);

        IAsyncResult BeginCreateSubscription(uint updateRate, DataChangeCallback dataChangeCallback, AsyncCallback asyncCallback, object asyncState);
        SubscriptionId EndCreateSubscription(IAsyncResult asyncResult);
        IAsyncResult BeginSubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemSpecifier> items, bool returnInnerErrorInfo, AsyncCallback asyncCallback, object asyncState);
        FdiList<SubscribeResult> EndSubscribe(IAsyncResult asyncResult);
        IAsyncResult BeginUnsubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemId> items, AsyncCallback asyncCallback, object asyncState);
        FdiList<UnsubscribeResult> EndUnsubscribe(IAsyncResult asyncResult);
        IAsyncResult BeginDeleteSubscription(SubscriptionId subscriptionId, AsyncCallback asyncCallback, object asyncState);
        void EndDeleteSubscription(IAsyncResult asyncResult);
    }

    public interface IAccessControl
    {
        IAsyncResult BeginInitLock(NodeSpecifier node, string context, AsyncCallback asyncCallback, object asyncState);
        void EndInitLock(IAsyncResult asyncResult);
        IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback asyncCallback, object asyncState);
        void EndExitLock(IAsyncResult asyncResult);
    }

    public interface IDirectAccess
    {
        IAsyncResult BeginInitDirectAccess(string context, AsyncCallback asyncCallback, object asyncState);
        void EndInitDirectAccess(IAsyncResult asyncResult);
        /// <summary>Sends one protocol request as sendData XML; EndTransfer gives the receiveData XML.</summary>
        IAsyncResult BeginTransfer(string sendData, AsyncCallback asyncCallback, object asyncState);
        string EndTransfer(IAsyncResult asyncResult);
        IAsyncResult BeginExitDirectAccess(bool keepLock, AsyncCallback asyncCallback, object asyncState);
        void EndExitDirectAccess(IAsyncResult asyncResult);
    }
}
