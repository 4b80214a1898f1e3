using System;
using System.Collections.Generic;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;
using System.Timers;

namespace ralnoDex.Core.Subscription
{
    /// <summary>
    /// Represents a subscription to device node values
    /// </summary>
    public class DeviceDataSubscription : IDeviceDataSubscription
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
        protected float _SubscriptionInterval = 1; //Interval 1 second for Read API based subscription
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

        #endregion


        #region Public functions
        /// <summary>
        /// Initializes a new instance of the DeviceDataSubscription class with specified name and device model.
        /// </summary>
        /// <param name="name">Subscription name</param>
        /// <param name="device">device instance to which subscription should be created</param>
        public DeviceDataSubscription(String name, IDeviceModel device)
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
            // The subscription is marked active before the empty check, so an empty group reports
            // IsActive true although no read is issued.
            _IsActive = true;
            if (_ItemsToSubscribe == null || _ItemsToSubscribe.Count == 0)
                return;


            // A single read rather than a server subscription. The callback raises the event
            // synchronously on whichever thread completes the read, then marks the subscription
            // inactive.
            _AsyncResult = _Device.Read(new OperationContext { Priority = this.Priority, OperationMode = this.OperationMode },
                                            _ItemsToSubscribe,
                                            (response) =>
                                            {
                                                // The timestamp is updated even when the response is
                                                // null and no event is raised.
                                                _SourceTimeStamp = DateTime.Now;
                                                if (response != null)
                                                {
                                                    if (_DeviceSubscriptionEvent != null)
                                                    {
                                                        ReadResultItemsEventArgs eventArgs = new ReadResultItemsEventArgs(response);
                                                        _DeviceSubscriptionEvent(this, eventArgs);
                                                    }
                                                }
                                                // Inactive again after one response, so each
                                                // Subscribe call yields at most one event.
                                                _IsActive = false;
                                            }, null, null);

        }

        /// <summary>
        /// Removes existing subscription
        /// </summary>
        public virtual void Unsubscribe()
        {
            // Cleared first so the state is inactive even when no read was ever started.
            _IsActive = false;
            if (_AsyncResult != null && _Device != null)
            {
                // Only the most recent read can be cancelled, because _AsyncResult holds just the
                // last one.
                _Device?.CancelRequest(_AsyncResult, this.OperationMode);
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
                    _ItemsToSubscribe = null;
                }

            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a interval subscription to device node values
    /// </summary>
    public class DeviceDataIntervalSubscription : IDeviceDataSubscription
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
        /// Timer used for publishing mechanism
        /// </summary>
        protected System.Timers.Timer _Timer;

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

        #endregion


        #region Public functions
        /// <summary>
        /// Initializes a new instance of the DeviceDataIntervalSubscription class with specified name and device model.
        /// </summary>
        /// <param name="name">Subscription name</param>
        /// <param name="device">device instance to which subscription should be created</param>
        public DeviceDataIntervalSubscription(String name, IDeviceModel device, float publishingInterval)
        {
            _Name = name;
            _Device = device;
            // Interval in seconds; it is used only from the second tick onward.
            _SubscriptionInterval = publishingInterval;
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
            // The first tick uses the Timer's default interval, since Interval is not set here.
            // Later ticks use _SubscriptionInterval in seconds.
            _IsActive = true;
            _Timer = new System.Timers.Timer();
            _Timer.Elapsed += new ElapsedEventHandler(OnTimerElapased);
            // One-shot timer that is rearmed only from the read callback. Reads therefore never
            // overlap, and each interval is counted from when the previous read completed.
            _Timer.AutoReset = false;
            _Timer.Enabled = true;

        }

        /// <summary>
        /// Removes existing subscription
        /// </summary>
        public virtual void Unsubscribe()
        {
            _IsActive = false;
            if (_Timer != null)
            {
                // Stops a pending tick. A read that is already running is handled by the cancel
                // below and by the _IsActive check in its callback.
                _Timer.Enabled = false;
            }
            if (_AsyncResult != null && _Device != null)
            {
                _Device?.CancelRequest(_AsyncResult, this.OperationMode);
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

        #region Private functions
        private void OnTimerElapased(object sender, ElapsedEventArgs e)
        {
            // With an empty group this returns without rearming the timer. Items added later are
            // not read until Subscribe is called again.
            if (_ItemsToSubscribe == null || _ItemsToSubscribe.Count == 0)
                return;

            // The timer stays off while the read is outstanding; the read callback below is what
            // turns it back on, so it is switched off before the read starts.
            if (_Timer != null)
            {
                _Timer.AutoReset = false;
                _Timer.Enabled = false;
            }

            if (_IsActive)
            {
                _AsyncResult = _Device.Read(new OperationContext { Priority = this.Priority, OperationMode = this.OperationMode },
                                                _ItemsToSubscribe,
                                                (response) =>
                                                {
                                                    _SourceTimeStamp = DateTime.Now;
                                                    // A response that arrives after Unsubscribe raises
                                                    // no event and does not rearm the timer, so polling
                                                    // stops.
                                                    if (_IsActive)
                                                    {
                                                        if (_DeviceSubscriptionEvent != null && response != null)
                                                        {
                                                            ReadResultItemsEventArgs eventArgs = new ReadResultItemsEventArgs(response);
                                                            _DeviceSubscriptionEvent(this, eventArgs);
                                                        }

                                                        if (_Timer != null)
                                                        {
                                                            // The interval is given in seconds and converted to
                                                            // milliseconds, for example 2.5 gives 2500 ms.
                                                            _Timer.Interval = _SubscriptionInterval * 1000;
                                                            _Timer.Enabled = true;
                                                        }
                                                    }
                                                }, null, null);
            }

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
                    _ItemsToSubscribe = null;
                }
                if (_Timer != null)
                {
                    _Timer.Enabled = false;
                    // A fresh delegate removes the handler, because delegates compare equal by
                    // target and method.
                    _Timer.Elapsed -= new ElapsedEventHandler(OnTimerElapased);
                    _Timer.Dispose();
                    _Timer = null;
                }

            }
        }
        #endregion
    }
}
