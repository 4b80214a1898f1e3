// Stands in for the FDI host's device access (Fdi.DeviceAccess.IDeviceAccess) over the stand-in HART device: DD reads
// and writes by node name, subscriptions with data-change callbacks, locks, and HART direct-access transfers in the HART
// profile's sendData/receiveData XML. Nodes not used online are the host's offline data set, a table beside the
// device's that starts with the device's Ethernet settings. Every Begin* completes at once and calls its callback once;
// End* gives the result.
using System;
using System.Collections.Generic;
using System.Threading;
using Fdi;
using Fdi.DataTypes;
using Fdi.DeviceAccess;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes.DirectAccess.Hart;

namespace FdiHost
{
    public class DeviceAccess : IDeviceAccess, IDeviceModelServices, IAccessControl, IDirectAccess
    {
        /// <summary>A monitored item: the node and the handle the client gave it.</summary>
        class MonitoredItem : MonitoredItemId
        {
            public string Node;
            public uint ClientHandle;
        }

        class Subscription
        {
            public DataChangeCallback Callback;
            public List<MonitoredItem> Items = new List<MonitoredItem>();
        }

        /// <summary>A call that completed when it began.</summary>
        class Completed : IAsyncResult
        {
            public object Result;
            public Exception Error;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }

        readonly HartDevice _Device;
        readonly Dictionary<SubscriptionId, Subscription> _Subscriptions = new Dictionary<SubscriptionId, Subscription>();
        readonly Dictionary<string, object> _Offline = new Dictionary<string, object>();
        int _Locks, _DirectAccess;

        public DeviceAccess(HartDevice device)
        {
            _Device = device;
            _Device.ValueChanged += OnValueChanged;
            foreach (string name in HartDevice.EthernetParameters)
            {
                _Offline[name] = _Device[name];
            }
        }

        public IDeviceModelServices DeviceModel => this;
        public IAccessControl AccessControl => this;
        public IDirectAccess DirectAccess => this;

        /// <summary>A value of the offline data set.</summary>
        public bool TryGetOfflineValue(string name, out object value)
        {
            lock (_Offline) return _Offline.TryGetValue(name ?? string.Empty, out value);
        }

        /// <summary>
        /// Runs the work at once on the caller's thread and invokes the callback before returning,
        /// so every call here has finished when Begin* returns. The .NET asynchronous pattern also
        /// allows a host to finish later on another thread. An exception from the work is kept and
        /// thrown again by End*.
        /// </summary>
        static IAsyncResult Begin(Func<object> work, AsyncCallback callback, object state)
        {
            Completed result = new Completed { AsyncState = state };
            try
            {
                result.Result = work();
            }
            catch (Exception e)
            {
                result.Error = e;
            }

            callback?.Invoke(result);
            return result;
        }

        static T End<T>(IAsyncResult asyncResult)
        {
            Completed result = (Completed)asyncResult;
            if (result.Error != null)
            {
                throw result.Error;
            }

            return (T)result.Result;
        }

        #region Device model
        public IAsyncResult BeginBrowse(NodeSpecifier nodeToBrowse, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() => { throw new FdiNothingToDoException("The device has no browsable nodes."); }, asyncCallback, asyncState);
        }

        public FdiList<BrowseResult> EndBrowse(IAsyncResult asyncResult) => End<FdiList<BrowseResult>>(asyncResult);

        /// <summary>
        /// Empty, as are CancelRead and CancelWrite: each call has already completed inside Begin*,
        /// so there is nothing left to cancel, unlike a host whose calls can still be pending.
        /// </summary>
        public void CancelBrowse(IAsyncResult asyncResult) { }

        /// <summary>
        /// maxAge is ignored: every value is taken from the device table or the offline data set at
        /// the time of the call, never from a cache of some allowed age.
        /// </summary>
        public IAsyncResult BeginRead(FdiList<ReadSpecifier> itemsToRead, bool returnInnerErrorInfo, uint maxAge, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                FdiList<ReadResult> results = new FdiList<ReadResult>();
                foreach (ReadSpecifier item in itemsToRead)
                {
                    object value = null;
                    StatusCode status = item.AttributeType != AttributeType.Value ? StatusCode.BadAttributeIdInvalid
                        : (item.Node?.UseOnline == false ? TryGetOfflineValue(item.Node.NodePath, out value) : _Device.TryGetValue(item.Node?.NodePath, out value))
                        ? StatusCode.Good : StatusCode.BadNodeIdInvalid;
                    results.Add(new ReadResult(status == StatusCode.Good ? ToDataValue(value) : new NullValue(), status, DateTime.Now, DateTime.Now,
                        ErrorInfo(status, item.Node?.NodePath, returnInnerErrorInfo)));
                }

                return results;
            }, asyncCallback, asyncState);
        }

        public FdiList<ReadResult> EndRead(IAsyncResult asyncResult) => End<FdiList<ReadResult>>(asyncResult);

        public void CancelRead(IAsyncResult asyncResult) { }

        public IAsyncResult BeginWrite(FdiList<WriteSpecifier> itemsToWrite, bool returnInnerErrorInfo, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                if (Volatile.Read(ref _Locks) == 0 && itemsToWrite.Exists(i => i.Node?.UseOnline != false))
                {
                    throw new FdiLockRequiredException("Writing needs the device lock.");
                }

                FdiList<WriteResult> results = new FdiList<WriteResult>();
                foreach (WriteSpecifier item in itemsToWrite)
                {
                    object old;
                    StatusCode status = item.Node?.UseOnline == false ? WriteOffline(item)
                        : !_Device.TryGetValue(item.Node?.NodePath, out old) ? StatusCode.BadNodeIdInvalid
                        : item.Value == null ? StatusCode.BadTypeMismatch
                        : _Device.Write(item.Node.NodePath, item.Value.Value) ? StatusCode.Good : StatusCode.BadTypeMismatch;
                    results.Add(new WriteResult(status, ErrorInfo(status, item.Node?.NodePath, returnInnerErrorInfo)));
                }

                return results;
            }, asyncCallback, asyncState);
        }

        /// <summary>Any name may be stored in the offline data set; the device and its change counter stay as they are.</summary>
        StatusCode WriteOffline(WriteSpecifier item)
        {
            if (item.Value?.Value == null)
            {
                return StatusCode.BadTypeMismatch;
            }

            lock (_Offline) _Offline[item.Node.NodePath ?? string.Empty] = item.Value.Value;
            return StatusCode.Good;
        }

        public FdiList<WriteResult> EndWrite(IAsyncResult asyncResult) => End<FdiList<WriteResult>>(asyncResult);

        public void CancelWrite(IAsyncResult asyncResult) { }

        /// <summary>
        /// updateRate is only stored in the SubscriptionId and sets no timing. OnValueChanged sends
        /// a notification on the writer's thread for each change as it happens, instead of at a
        /// publishing interval.
        /// </summary>
        public IAsyncResult BeginCreateSubscription(uint updateRate, DataChangeCallback dataChangeCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                SubscriptionId id = new SubscriptionId(updateRate);
                lock (_Subscriptions) _Subscriptions.Add(id, new Subscription { Callback = dataChangeCallback });
                return id;
            }, asyncCallback, asyncState);
        }

        public SubscriptionId EndCreateSubscription(IAsyncResult asyncResult) => End<SubscriptionId>(asyncResult);

        public IAsyncResult BeginSubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemSpecifier> items, bool returnInnerErrorInfo, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                FdiList<SubscribeResult> results = new FdiList<SubscribeResult>();
                lock (_Subscriptions)
                {
                    Subscription subscription = Find(subscriptionId);
                    foreach (MonitoredItemSpecifier item in items)
                    {
                        MonitoredItem monitored = new MonitoredItem { Node = item.Node?.NodePath, ClientHandle = item.ClientHandle };
                        subscription.Items.Add(monitored);
                        results.Add(new SubscribeResult(monitored));
                    }
                }

                return results;
            }, asyncCallback, asyncState);
        }

        public FdiList<SubscribeResult> EndSubscribe(IAsyncResult asyncResult) => End<FdiList<SubscribeResult>>(asyncResult);

        public IAsyncResult BeginUnsubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemId> items, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                FdiList<UnsubscribeResult> results = new FdiList<UnsubscribeResult>();
                lock (_Subscriptions)
                {
                    Subscription subscription = Find(subscriptionId);
                    foreach (MonitoredItemId item in items)
                    {
                        subscription.Items.Remove(item as MonitoredItem);
                        results.Add(new UnsubscribeResult());
                    }
                }

                return results;
            }, asyncCallback, asyncState);
        }

        public FdiList<UnsubscribeResult> EndUnsubscribe(IAsyncResult asyncResult) => End<FdiList<UnsubscribeResult>>(asyncResult);

        public IAsyncResult BeginDeleteSubscription(SubscriptionId subscriptionId, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                lock (_Subscriptions)
                {
                    Find(subscriptionId);
                    _Subscriptions.Remove(subscriptionId);
                }

                return null;
            }, asyncCallback, asyncState);
        }

        public void EndDeleteSubscription(IAsyncResult asyncResult) => End<object>(asyncResult);

        Subscription Find(SubscriptionId subscriptionId)
        {
            Subscription subscription;
            if (subscriptionId == null || !_Subscriptions.TryGetValue(subscriptionId, out subscription))
            {
                throw new FdiInvalidSubscriptionIdException("Unknown subscription.");
            }

            return subscription;
        }

        /// <summary>Tells every subscription that monitors the node its new value.</summary>
        void OnValueChanged(string name, object value)
        {
            List<KeyValuePair<SubscriptionId, Subscription>> subscriptions;
            lock (_Subscriptions) subscriptions = new List<KeyValuePair<SubscriptionId, Subscription>>(_Subscriptions);
            foreach (var subscription in subscriptions)
            {
                FdiList<ChangeNotificationData> changes = new FdiList<ChangeNotificationData>();
                lock (_Subscriptions)
                {
                    subscription.Value.Items.FindAll(i => i.Node == name).ForEach(i =>
                        changes.Add(new ChangeNotificationData(ToDataValue(value), StatusCode.Good, DateTime.Now, DateTime.Now, i.ClientHandle, null)));
                }

                if (changes.Count > 0)
                {
                    subscription.Value.Callback?.Invoke(subscription.Key, changes);
                }
            }
        }
        #endregion

        #region Access control and direct access
        public IAsyncResult BeginInitLock(NodeSpecifier node, string context, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() => Interlocked.Increment(ref _Locks), asyncCallback, asyncState);
        }

        public void EndInitLock(IAsyncResult asyncResult) => End<object>(asyncResult);

        /// <summary>Locks are counted: a transaction may lock before the previous one has unlocked.</summary>
        public IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() => Interlocked.Decrement(ref _Locks), asyncCallback, asyncState);
        }

        public void EndExitLock(IAsyncResult asyncResult) => End<object>(asyncResult);

        public IAsyncResult BeginInitDirectAccess(string context, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                if (Volatile.Read(ref _Locks) <= 0)
                {
                    throw new FdiLockRequiredException("Direct access needs the device lock.");
                }

                return Interlocked.Increment(ref _DirectAccess);
            }, asyncCallback, asyncState);
        }

        public void EndInitDirectAccess(IAsyncResult asyncResult) => End<object>(asyncResult);

        public IAsyncResult BeginTransfer(string sendData, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() =>
            {
                if (Volatile.Read(ref _DirectAccess) <= 0)
                {
                    throw new FdiUnexpectedErrorException("Transfer outside direct access.");
                }

                HartTransferSendData send = Serializer<HartTransferSendData>.Deserialize(sendData);
                if (send == null)
                {
                    throw new FdiUnexpectedErrorException("The send data is not a HART request.");
                }

                byte[] reply = _Device.Transfer(send.Command, send.Request);
                return Serializer<HartTransferResultData>.Serialize(new HartTransferResultData { Command = send.Command, Reply = reply });
            }, asyncCallback, asyncState);
        }

        public string EndTransfer(IAsyncResult asyncResult) => End<string>(asyncResult);

        /// <summary>
        /// keepLock is ignored: leaving direct access only lowers the direct-access count and never
        /// releases the device lock, whereas false would normally release the lock as well.
        /// </summary>
        public IAsyncResult BeginExitDirectAccess(bool keepLock, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(() => Interlocked.Decrement(ref _DirectAccess), asyncCallback, asyncState);
        }

        public void EndExitDirectAccess(IAsyncResult asyncResult) => End<object>(asyncResult);
        #endregion

        static InnerErrorInfo ErrorInfo(StatusCode status, string node, bool wanted)
        {
            return status == StatusCode.Good || !wanted ? null : new InnerErrorInfo(status.ToString(), new LocalizedText(status + ": " + node, "en-US"));
        }

        static DataValue ToDataValue(object value)
        {
            switch (value)
            {
                case float f: return new FloatValue(f);
                case double d: return new DoubleValue(d);
                case byte b: return new ByteValue(b);
                case ushort u: return new UShortValue(u);
                case int i: return new IntValue(i);
                case uint u: return new UIntValue(u);
                case bool b: return new BooleanValue(b);
                case string s: return new StringValue(s);
                default: return new NullValue();
            }
        }
    }
}
