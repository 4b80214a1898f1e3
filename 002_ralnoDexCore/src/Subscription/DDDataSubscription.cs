using System;
using System.Collections.Generic;
using System.Linq;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;
using System.Timers;

namespace ralnoDex.Core.Subscription
{
    /// <summary>
    /// Represents a subscription to device node values using instance of FdiDeviceModel
    /// </summary>
    public class DDDataSubscription : IDeviceDataSubscription
    {
        #region Protected variables

        /// <summary>
        /// Device model to which subscription specified
        /// </summary>
        protected IDeviceModel _Device;

        /// <summary>
        /// Items that will read on subscribe event
        /// </summary>
        protected DpiList<ReadSpecifier> _ItemsToSubscribe;

        /// <summary>
        /// Subscription/Read priority
        /// </summary>
        protected Priorities _SubscriptionPriority;

        /// <summary>
        /// DPI server async result
        /// </summary>
        protected IAsyncResult _AsyncResult;
        #endregion

        #region Public variables
        /// <summary>
        /// Subscription name
        /// </summary>
        protected String _Name;
        public String Name
        {
            get { return _Name; }
        }
        /// <summary>
        /// Gets publishing interval of the subscription
        /// </summary>
        protected float _SubscriptionInterval;
        public float SubscriptionInterval
        {
            get { return _SubscriptionInterval; }
        }
        /// <summary>
        /// Is Subscription active
        /// </summary>
        protected bool _IsActive = false;
        public bool IsActive
        {
            get { return _IsActive; }
        }

        /// <summary>
        /// Occurs when subscribed item value changed.
        /// </summary>
        protected DeviceSubscriptionEventDelegate _DeviceSubscriptionEvent = null;
        public event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent
        {
            add
            {
                _DeviceSubscriptionEvent += value;
            }
            remove
            {
                _DeviceSubscriptionEvent -= value;
            }

        }

        /// <summary>
        /// Sets subscription/read priority
        /// </summary>
        public Priorities Priority
        {
            get { return _SubscriptionPriority; }
            set { _SubscriptionPriority = value; }
        }

        /// <summary>
        /// Source of item to subscribe - Online/Offline
        /// </summary>
        public OperationMode OperationMode { get; set; }
        #endregion

        #region Private variables
        /// <summary>
        /// Subscription source timetamp
        /// </summary>
        protected DateTime _SourceTimeStamp = DateTime.MinValue;

        private DpiSubscriptionId _SubscriptionId;
        #endregion


        #region Public functions
        /// <summary>
        /// Initializes a new instance of the DDDataSubscription class with specified name and device model.
        /// </summary>
        /// <param name="name">Subscription name</param>
        /// <param name="device">device instance to which subscription should be created</param>
        public DDDataSubscription(String name, IDeviceModel device)
        {
            _Name = name;
            _Device = device;
            _ItemsToSubscribe = new DpiList<ReadSpecifier>();
            _SourceTimeStamp = DateTime.MinValue;
            _SubscriptionPriority = Priorities.None;
        }

        /// <summary>
        /// Adds specified item to the subscription/read group.
        /// </summary>
        /// <param name="item">item specifier to be added to the subscription</param>
        public void AddItem(ReadSpecifier item)
        {
            // Items are de-duplicated by name with a case-sensitive Equals, and the first item
            // added wins. A null item throws here.
            if (!ContainsItem(item.Name))
            {
                _ItemsToSubscribe.Add(item);
            }
        }

        /// <summary>
        /// Converts read specifier entries into a string of semi-colon separated list
        /// </summary>
        /// <returns></returns>
        public new string ToString()
        {
            string result = String.Empty;

            if (_ItemsToSubscribe != null)
            {
                foreach (var item in _ItemsToSubscribe)
                {
                    // The result has a trailing separator, for example items a and b give "a;b;".
                    // An empty group gives an empty string.
                    result += item.Name + ";";
                }
            }

            return result;
        }
        /// <summary>
        /// Adds specified items to the subscription/read group.
        /// </summary>
        /// <param name="items">item specifiers list to be added to the subscription</param>
        public void AddItems(DpiList<ReadSpecifier> items)
        {
            foreach (ReadSpecifier item in items)
            {
                AddItem(item);
            }
        }

        /// <summary>
        /// Checks existence for given item in the group
        /// </summary>
        /// <param name="itemName">item name to check</param>
        /// <returns>true if item present in the group, otherwise false</returns>
        public bool ContainsItem(string itemName)
        {
            // An item stored with a null Name makes this lookup throw.
            return _ItemsToSubscribe.Find(I => I.Name.Equals(itemName)) != null;
        }

        /// <summary>
        /// Removes specified item from the subscription/read group.
        /// </summary>
        /// <param name="itemName">Item to remove from the subscription</param>
        public void RemoveItem(string itemName)
        {
            ReadSpecifier item = _ItemsToSubscribe.Find(I => I.Name.Equals(itemName));
            if (item != null)
            {
                _ItemsToSubscribe.Remove(item);
            }
        }

        /// <summary>
        /// Removes all items from the subscription group
        /// </summary>
        public void RemoveAllItems()
        {
            _ItemsToSubscribe.Clear();
        }

        /// <summary>
        /// Creates a new subscription
        /// </summary>
        public virtual void Subscribe()
        {
            if (_Device != null && _Device.FdiDeviceModel != null)
            {
                // A server-side subscription from an earlier call is removed first, so it does not
                // stay behind with no id to remove it by.
                if (_SubscriptionId != null)
                {
                    Unsubscribe();
                }
                _IsActive = true;
                // Starts a server-side subscription for every item in the group. The completion
                // callback passed here does nothing, because the outcome is collected
                // synchronously through EndSubscribe below.
                IAsyncResult ar = _Device.FdiDeviceModel.BeginSubscribe(1000, ToSubscribeItemSpecifier(_ItemsToSubscribe), OnDataChangeCallback, result =>
                {

                }, null);
                // Blocks the calling thread until the server reports success or failure. Only then
                // can EndSubscribe return the id that Unsubscribe later passes back to the server.
                ar.AsyncWaitHandle.WaitOne();//Waiting to subscription fails or success
                _SubscriptionId = _Device.FdiDeviceModel.EndSubscribe(ar);
            }

        }

        /// <summary>
        /// Monitors subscription callbacks from the DPI server and raises DeviceSubscriptionEvent event on update
        /// </summary>
        private void OnDataChangeCallback(DpiSubscriptionId subscribeId, DpiList<NotificationData> changeNotificationData)
        {
            // Only the first notification after Subscribe reaches subscribers. The flag is cleared
            // below, so later notifications are dropped until Subscribe is called again.
            if (_IsActive)
            {
                ReadResultItemsEventArgs eventArgs = new ReadResultItemsEventArgs(ToDpiReadResult(changeNotificationData));
                if (_DeviceSubscriptionEvent != null)
                {
                    // BeginInvoke queues the handlers instead of running them here, so the
                    // server's callback thread does not wait on subscriber code. It takes one
                    // handler at a time.
                    foreach (DeviceSubscriptionEventDelegate handler in _DeviceSubscriptionEvent.GetInvocationList())
                    {
                        handler.BeginInvoke(this, eventArgs, null, null);
                    }
                }
                _IsActive = false;
            }
        }

        /// <summary>
        /// Removes existing subscription
        /// </summary>
        public virtual void Unsubscribe()
        {
            if (_Device != null && _Device.FdiDeviceModel != null)
            {
                // Any exception from the server calls is swallowed, so Unsubscribe never throws
                // from them and the caller gets no result.
                try
                {
                    IAsyncResult result = _Device.FdiDeviceModel.BeginUnsubscribe(_SubscriptionId, null, null);
                    result.AsyncWaitHandle.WaitOne();
                    _Device.FdiDeviceModel.EndUnsubcribe(result);
                    _SubscriptionId = null;

                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region Other public functions

        /// <summary>
        /// Gets items in the subscription group
        /// </summary>
        /// <returns></returns>
        public DpiList<ReadSpecifier> GetItems()
        {
            return _ItemsToSubscribe;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_ItemsToSubscribe != null)
                {
                    _ItemsToSubscribe.Clear();
                    // After Dispose the list is null, so AddItem, ContainsItem, RemoveItem and
                    // RemoveAllItems throw NullReferenceException.
                    _ItemsToSubscribe = null;
                }
            }
        }
        #endregion
        #region Private functions
        /// <summary>
        /// Converts DPI read specifier to Subscribe specifier
        /// </summary>
        /// <param name="request">input read specifier</param>
        /// <returns>converted to subscription specifier</returns>
        private DpiList<SubscribeItemSpecifier> ToSubscribeItemSpecifier(DpiList<ReadSpecifier> request)
        {
            // A null list gives a null specifier list, which is passed to BeginSubscribe as it is.
            if (request == null)
            {
                return null;
            }
            else
            {
                DpiList<SubscribeItemSpecifier> subscribeItemSpecifier = new DpiList<SubscribeItemSpecifier>();
                // Client handles are numbered 0, 1, 2 in list order, skipping null entries.
                // ToDpiReadResult uses the handle as an index back into _ItemsToSubscribe, so the
                // item list must stay unchanged while the subscription is live for the names to
                // match.
                uint clientHandle = 0;
                request.ToList().ForEach(read =>
                {
                    if (read != null)
                    {
                        // The node is flagged online only when OperationMode is Online; every
                        // other mode produces false.
                        SubscribeItemSpecifier item = new SubscribeItemSpecifier(new DpiNodeSpecifier(read.Name, OperationMode == OperationMode.Online ? true : false), read.AttributeType, clientHandle, 1000);
                        subscribeItemSpecifier.Add(item);
                        clientHandle++;
                    }
                });
                return subscribeItemSpecifier;
            }
        }

        /// <summary>
        /// Converts DPI Notification data to Read result
        /// </summary>
        /// <param name="notificationData"></param>
        /// <returns></returns>
        private DpiList<ReadResult> ToDpiReadResult(DpiList<NotificationData> notificationData)
        {
            if (notificationData == null)
            {
                return null;
            }
            else
            {
                DpiList<ReadResult> readResults = new DpiList<ReadResult>();

                notificationData.ToList().ForEach(nd =>
                {
                    //Do not consider error results as null value indicates error in subscription
                    if (nd != null && nd.Value != null)
                    {
                        // The handle is the list position assigned in ToSubscribeItemSpecifier.
                        // For example, handle 2 maps to the third item in _ItemsToSubscribe.
                        var clientHandle = (int)nd.ClientHandle;
                        if (_ItemsToSubscribe[clientHandle] != null)
                        {
                            var nodeName = _ItemsToSubscribe[clientHandle].Name;
                            ReadResult result = new ReadResult
                            {
                                Name = nodeName,
                                Value = nd.Value,
                                DiagnosticInfo = nd.InnerErrorInfo,
                                ServerTimestamp = nd.ServerTimestamp,
                                SourceTimestamp = nd.SourceTimestamp,
                                StatusCode = nd.StatusCode
                            };
                            readResults.Add(result);
                        }
                    }
                });
                return readResults;
            }
        }
        #endregion
    }

}
