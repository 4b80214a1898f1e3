using System;
using System.Linq;
using System.Collections.Generic;
using ralnoDex.DataTypes;
using ralnoDex.Core.Device;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Log;

namespace ralnoDex.Core.Subscription
{
    /// <summary>
    /// This class is for adding the items to the subscription list,
    /// subscribing and unsubscribing them.
    /// </summary>

    public class DDDataIntervalSubscription : IDeviceDataSubscription, IDisposable
    {
        
        #region Fields

        // Device model object. This is used for subscription of data
        protected IDeviceModel _Device;

        // DeviceSubscriptionEvent delegate
        /// <summary>
        /// Event fired when subscribed data has changed
        /// </summary>
        protected DeviceSubscriptionEventDelegate _DeviceSubscriptionEvent = null;

        // Inidicator to specify whether it is active or not
        protected bool _IsActive = false;

        // Collection of ReadSpecifier list (entry point name, item name and attribute type)
        protected DpiList<ReadSpecifier> _ItemsToSubscribe;

        //Status/Utility/Assistant/Synthetic
        protected Priorities _SubscriptionPriority;

        //Time stamp for source
        protected DateTime _SourceTimeStamp = DateTime.MinValue;

        /// <summary>
        /// Asynchronous Result
        /// </summary>
        protected IAsyncResult _AsyncResult;

        /// <summary>
        /// Subscription interval
        /// </summary>
        protected float _SubscriptionInterval;

        /// <summary>
        /// Name of the Wrapper
        /// </summary>
        protected string _Name;

        // Subscriptipn Id
        private DpiSubscriptionId _SubscriptionId;
        #endregion

        #region Properties

        /// <summary>
        /// Name of the subscription
        /// </summary>
        public string Name
        {
            get => _Name;
            
        }

        /// <summary>
        /// Gets the subscription time for the wrapper
        /// </summary>
        public float SubscriptionInterval
        {
            get => _SubscriptionInterval;
            
        }

        /// <summary>
        /// Property to deternine the wrapper is active or not
        /// </summary>
        public bool IsActive
        {
            get => _IsActive;
        }

        /// <summary>
        /// OnDeviceSubscriptionEvent
        /// </summary>
        public event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent
        {
            // Handlers are combined into one multicast delegate that OnDataChangeCallback raises.
            add { _DeviceSubscriptionEvent += value; }
            remove { _DeviceSubscriptionEvent -= value; }
        }

        /// <summary>
        /// Gets or sets priorites of subscription
        /// </summary>
        public Priorities Priority
        {
            get
            {
                return _SubscriptionPriority;
            }
            set
            {
                _SubscriptionPriority = value;
            }
        }

        /// <summary>
        /// To determine operation mode 
        /// </summary>
        public OperationMode OperationMode
        {
            // Read when Subscribe converts the items, so set it before subscribing; Online flags
            // each node specifier as online.
            get;set;
        }
        #endregion

        /// <summary>
        /// Constructor  for DeviceDataDataIntervalSubscription object 
        /// </summary>
        /// <param name="name">Name of the subscription</param>
        /// <param name="device">Device object</param>
        public DDDataIntervalSubscription(string name, IDeviceModel device)
        {
            // Starts inactive with no items and priority None; no data arrives until Subscribe is
            // called.
            _Name = name;
            _Device = device;
            _ItemsToSubscribe = new DpiList<ReadSpecifier>();
            _SourceTimeStamp = DateTime.MinValue;
            _SubscriptionPriority = Priorities.None;
        }

        /// <summary>
        /// Add item with Read specifier(entry point name, item name and attribute type to items to subscribe.
        /// </summary>
        /// <param name="item">Read specifier (entry point name, item name and attribute type)</param>
        public void AddItem(ReadSpecifier item)
        {
            // Names are unique: an item whose name is already present is ignored, so the first one
            // added wins. The comparison is ordinal and case-sensitive.
            if (!ContainsItem(item.Name))
            {
                _ItemsToSubscribe.Add(item);
            }
        }

        /// <summary>
        /// returns the string of names.
        /// </summary>
        /// <returns>item names separated by semicolons</returns>
        public string ToString()
        {
            // Names end with a semicolon each, e.g. items A and B give "A;B;"; no items gives an
            // empty string.
            string itemsToString = string.Empty;

            if(_ItemsToSubscribe != null)
            {
                foreach(ReadSpecifier rs in _ItemsToSubscribe)
                {
                    itemsToString += rs.Name + ";";
                }
            }

            return itemsToString;
        }

        /// <summary>
        /// Add items with Read specifier(entry point name, item name and attribute type to items to subscribe.
        /// </summary>
        /// <param name="items">Read specifiers (entry point name, item name and attribute type)</param>
        public void AddItems(DpiList<ReadSpecifier> items)
        {
            // Each item goes through AddItem, so duplicates within the list are dropped too.
            foreach (ReadSpecifier item in items)
            {
                AddItem(item);
            }
        }

        /// <summary>
        ///  Check the subscription items contains the Read specifier.
        /// </summary>
        /// <param name="itemName">Item name</param>
        /// <returns>True if it contains, otherwise false</returns>
        public bool ContainsItem(string itemName)
        {
            return (_ItemsToSubscribe.Find(I => I.Name.Equals(itemName)) != null);
        }

        /// <summary>
        /// Remove the item with the item name from subscription list
        /// </summary>
        /// <param name="itemName">Item name</param>
        public void RemoveItem(string itemName)
        {
            // AddItem keeps names unique, so at most one item can match.
            ReadSpecifier rs = _ItemsToSubscribe.Find(I => I.Name.Equals(itemName));
            if (rs != null)
            {
                _ItemsToSubscribe.Remove(rs);
            }
        }

        /// <summary>
        /// Remove all the items from the subscription list
        /// </summary>
        public void RemoveAllItems()
        {
            _ItemsToSubscribe.Clear();
        }



        /// <summary>
        /// Subscribe the items at the device
        /// </summary>
        public virtual void Subscribe()
        {
            if (_Device != null && _Device.FdiDeviceModel != null)
            {
                // A subscription that is still active is removed first, so the device does not
                // keep one that no id can remove.
                Unsubscribe();
                // Set before the request so notifications that arrive during subscription are
                // forwarded.
                _IsActive = true;

                // Items are converted at this point, so items added later are not part of the
                // device subscription.
                IAsyncResult subscribeResult = _Device.FdiDeviceModel.BeginSubscribe(1000, ToSubscribeItemSpecifier(_ItemsToSubscribe),
                            //Call back which is to be invoked when value has been changed for mounted entry points to be subscribed.
                            OnDataChangeCallback,
                            //Async call back is not used. So define callback with empty code
                            delegate(IAsyncResult result) { },
                            //State data is not used. So set to null.
                            null); 

                // Blocks the calling thread until the device completes the request; nothing
                // depends on the empty completion callback.
                subscribeResult.AsyncWaitHandle.WaitOne();

                // Unsubscribe needs this id later.
                _SubscriptionId = _Device.FdiDeviceModel.EndSubscribe(subscribeResult);
            }
           
        }

        //Callback invoked when data is changed on device entrypoints
        private void OnDataChangeCallback(DpiSubscriptionId subscribeId,
                                          DpiList<NotificationData> changeNotificationData)
        {
            // Once Unsubscribe clears _IsActive, late notifications are dropped.
            if (_IsActive)
            {
                ReadResultItemsEventArgs eventArgs = new ReadResultItemsEventArgs(ToDpiReadResult(changeNotificationData));

                // BeginInvoke runs the handlers on a thread-pool thread, off the device callback
                // thread, so any WPF access in a handler must go through the dispatcher. It takes
                // one handler at a time.
                if (_DeviceSubscriptionEvent != null)
                {
                    foreach (DeviceSubscriptionEventDelegate handler in _DeviceSubscriptionEvent.GetInvocationList())
                    {
                        handler.BeginInvoke(this, eventArgs, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribe the items at the device
        /// </summary>
        public virtual void Unsubscribe()
        {
            // Does nothing unless active, so a second call or a call before Subscribe has no
            // effect.
            if (_IsActive)
            {
                if (_Device != null && _Device.FdiDeviceModel != null)
                {
                    // Cleared first so notifications that arrive while unsubscribing are dropped.
                    _IsActive = false;

                    // Device errors are caught and ignored; the subscription stays marked inactive
                    // either way.
                    try
                    {
                        //Unsubscribe by begin and end unsubscribe.
                        IAsyncResult unsubscribeRestult = _Device.FdiDeviceModel.BeginUnsubscribe(_SubscriptionId, null, null);

                        // Blocks until the device finishes unsubscribing.
                        unsubscribeRestult.AsyncWaitHandle.WaitOne();

                        _Device.FdiDeviceModel.EndUnsubcribe(unsubscribeRestult);
                    }
                    catch (Exception)
                    {
                        
                    }
                    

                }
            }
        }

        /// <summary>
        /// Get the read specifier items
        /// </summary>
        /// <returns>items to subscribe</returns>
        public DpiList<ReadSpecifier> GetItems()
        {
            return _ItemsToSubscribe;
        }

        /// <summary>
        /// Dispose the DeviceDataSubscriptionWrapper Object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposable)
        {
            // Only the item list is released; Unsubscribe is not called here, so call it before
            // Dispose. GetItems returns null afterwards.
            if (disposable)
            {
                //Remove all events & memory allocations.
                if (_ItemsToSubscribe != null)
                {
                    _ItemsToSubscribe.Clear();
                    _ItemsToSubscribe = null;
                }
            }
        }

        private DpiList<SubscribeItemSpecifier> ToSubscribeItemSpecifier(DpiList<ReadSpecifier> request)
        {
            if (request == null) return null;

            DpiList<SubscribeItemSpecifier> subscribeItemSpecifier = new DpiList<SubscribeItemSpecifier>();
            // Client handles number the items from zero in list order, e.g. items A, B, C get 0,
            // 1, 2; ToDpiReadResult maps a handle back by list position.
            uint clientHandle = 0;

            request.ToList().ForEach(read =>
            {
                if (read != null)
                {

                    // The node is flagged online only in Online mode.
                    SubscribeItemSpecifier specifer = new SubscribeItemSpecifier(new DpiNodeSpecifier(read.Name, OperationMode == Core.Common.OperationMode.Online ? true : false),
                                                                                 read.AttributeType,
                                                                                 clientHandle,
                                                                                 1000);
                    
                    subscribeItemSpecifier.Add(specifer);

                    clientHandle++;
                }

            });

            return subscribeItemSpecifier;
            
        }

        private DpiList<ReadResult> ToDpiReadResult(DpiList<NotificationData> notificationData)
        {
            // Null input gives null, not an empty list.
            if (notificationData == null) return null;

            DpiList<ReadResult> readResults = new DpiList<ReadResult>();

            notificationData.ToList().ForEach(nd =>
            {
                // Notifications without a value are dropped.
                if (nd != null && nd.Value != null)
                {
                    // The handle is used as a position in _ItemsToSubscribe, so the list must keep
                    // the order it had at Subscribe; removing or clearing items while subscribed
                    // maps results to the wrong name.
                    int handle = (int)nd.ClientHandle;

                    if (_ItemsToSubscribe[handle] != null)
                    {
                        string name = _ItemsToSubscribe[handle].Name;

                        ReadResult rr = new ReadResult
                        {
                            Name = name,
                            Value = nd.Value,
                            DiagnosticInfo = nd.InnerErrorInfo,
                            ServerTimestamp = nd.ServerTimestamp,
                            SourceTimestamp = nd.SourceTimestamp,
                            StatusCode = nd.StatusCode
                        };

                        readResults.Add(rr);
                    }
                }
            });

            return readResults;

        }
            
    }
}
