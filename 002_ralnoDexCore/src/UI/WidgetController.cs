/*
 * Runs a widget's data logic. It holds the widget's data items by name, its controls,
 * subscriptions, mediators, feature subscriptions and in-flight requests. Read responses and
 * subscription events both go through UpdateItems, which sets the items' device values. User edits
 * make items hot; that drives IsDirty and WidgetHotStateChanged, and WriteHotItemsAsync writes the
 * hot items and clears the ones that succeeded. Registered mediators are called around each read,
 * write, edit, device value change, activation and deactivation. Activate and Deactivate start and
 * stop the subscriptions, while Close and Dispose cancel pending requests and release
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ralnoDex.Core.Common;
using ralnoDex.Core.Data;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.Core.Localization;
using ralnoDex.Core.Log;
using ralnoDex.Core.Subscription;
using ralnoDex.Core.UI.Operations;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// The logic of a widget over the device model: its data items and hot (edited) items, reads and writes, its
    /// subscriptions, mediators and controls. Names no WPF type, so it runs without the widget.
    /// </summary>
    public class WidgetController : IWidgetController
    {
        /// <summary>
        /// Taken from the device at construction, so it is null when no device was given; every log
        /// call therefore uses ?.
        /// </summary>
        private readonly ILogger _Log;
        /// <summary>
        /// Fixed at construction and applied to every subscription, refresh read, hot-item write
        /// and data item this controller creates.
        /// </summary>
        private readonly OperationMode _Mode;
        private readonly List<IControl> _Controls = new List<IControl>();
        /// <summary>
        /// Free-form objects stored by key through SetObject and GetObject.
        /// </summary>
        private readonly Dictionary<string, object> _Objects = new Dictionary<string, object>();
        /// <summary>
        /// The ids FeatureManager.Subscribe returns, one per AddFeature call, kept so Dispose can
        /// unsubscribe them.
        /// </summary>
        private readonly List<string> _FeatureSubscriptions = new List<string>();
        /// <summary>
        /// Each started read or write is stored with the mode it ran in, because
        /// Device.CancelRequest needs that mode to cancel it.
        /// </summary>
        private readonly List<KeyValuePair<IAsyncResult, OperationMode>> _Requests = new List<KeyValuePair<IAsyncResult, OperationMode>>();

        public WidgetController(ControlDefinition definition, IDeviceModel device, OperationMode mode)
        {
            Definition = definition;
            Device = device;
            _Mode = mode;
            // The device may be null here; Initialize checks for that and returns false.
            _Log = device?.Logger;
            BindableItemCollection = new DataItemCollection();
            MediatorCollection = new MediatorCollection();
            WidgetSubscriptions = new DeviceDataSubscriptionCollection();
        }

        public event WidgetHotStateChangeDelegate WidgetHotStateChanged;
        public event HelpLabelChangedDelegate HelpLabelChanged;
        public event HelpTextChangedDelegate HelpTextChanged;

        public bool IsActive { get; private set; }
        public IWidget Widget { get; set; }

        public bool IsDirty
        {
            // True while at least one held item is hot; an empty collection is never dirty.
            get { return BindableItemCollection.Any(i => i.IsHot); }
        }

        public string Name
        {
            get { return Definition?.Name; }
        }

        public ControlDefinition Definition { get; set; }
        public DataItemCollection BindableItemCollection { get; private set; }
        public bool IsSubscribable { get; set; }
        public MediatorCollection MediatorCollection { get; private set; }
        public IDeviceModel Device { get; set; }

        public IResourceProvider ResourceProvider
        {
            get { return Device?.ResourceProvider; }
        }

        public DeviceDataSubscriptionCollection WidgetSubscriptions { get; private set; }

        /// <summary>
        /// Creates the subscriptions the definition lists.
        /// </summary>
        public bool Initialize()
        {
            // Without a device or a definition, no subscription is created.
            if (Device == null || Definition == null)
            {
                _Log?.Error("WidgetController::Initialize: device or definition is null", LogType.Application);
                return false;
            }
            // Only subscription definitions are handled here; the widget turns control definitions
            // into controls.
            foreach (var child in Definition.Children)
            {
                if (child is SubscriptionDefinition)
                {
                    CreateSubscription((SubscriptionDefinition)child);
                }
                else if (child is DDSubscriptionDefinition)
                {
                    CreateDDSubscription((DDSubscriptionDefinition)child);
                }
            }
            return true;
        }

        #region Subscriptions
        public IDeviceDataSubscription CreateSubscription(string name, float publishingInterval, List<string> subscriptionItems, Priorities priority)
        {
            // Builds an interval subscription that takes the widget's mode and the given priority.
            var subscription = new DeviceDataIntervalSubscription(name, Device, publishingInterval) { Priority = priority, OperationMode = _Mode };
            // Each name becomes a ReadSpecifier, in list order.
            subscriptionItems.ForEach(i => subscription.AddItem(new ReadSpecifier(i)));
            return AddSubscription(subscription);
        }

        /// <summary>
        /// The definition's children name the items; updateOnce gives a single read.
        /// </summary>
        public IDeviceDataSubscription CreateSubscription(SubscriptionDefinition subscriptionDefintion)
        {
            Priorities priority;
            // A priority that is null or does not parse, such as a misspelled name, falls back to
            // Medium.
            if (!Enum.TryParse(subscriptionDefintion.Priority, out priority))
            {
                priority = Priorities.Medium;
            }
            // With UpdateOnce a plain DeviceDataSubscription is built for a single read; otherwise
            // an interval subscription uses PublishingInterval.
            IDeviceDataSubscription subscription = subscriptionDefintion.UpdateOnce
                ? new DeviceDataSubscription(subscriptionDefintion.Name, Device)
                : (IDeviceDataSubscription)new DeviceDataIntervalSubscription(subscriptionDefintion.Name, Device, subscriptionDefintion.PublishingInterval);
            subscription.Priority = priority;
            subscription.OperationMode = _Mode;
            foreach (var item in subscriptionDefintion.Children)
            {
                subscription.AddItem(new ReadSpecifier(item.Name));
            }
            return AddSubscription(subscription);
        }

        public IDeviceDataSubscription CreateDDSubscription(DDSubscriptionDefinition subscriptionDefintion)
        {
            // A DD subscription takes only the name and the mode; it gets no priority or interval
            // from the definition.
            var subscription = new DDDataIntervalSubscription(subscriptionDefintion.Name, Device) { OperationMode = _Mode };
            foreach (var item in subscriptionDefintion.Children)
            {
                subscription.AddItem(new ReadSpecifier(item.Name));
            }
            return AddSubscription(subscription);
        }

        private IDeviceDataSubscription AddSubscription(IDeviceDataSubscription subscription)
        {
            // Replaces any subscription of the same name, which is unsubscribed, unhooked and
            // disposed first, so the name-keyed collection never holds two with one name.
            RemoveSubscription(subscription.Name);
            // Adding does not start the subscription; Activate or Subscribe does that.
            subscription.DeviceSubscriptionEvent += OnSubscriptionEvent;
            WidgetSubscriptions.Add(subscription);
            return subscription;
        }

        private void OnSubscriptionEvent(object sender, ReadResultItemsEventArgs eventArgs)
        {
            // Subscription results update the items the same way read responses do.
            UpdateItems(eventArgs.Response);
        }

        public void RemoveSubscription(string name)
        {
            RemoveSubscription(GetSubscription(name));
        }

        public void RemoveSubscription(IDeviceDataSubscription subscription)
        {
            // A subscription that is not in this collection is left untouched.
            if (subscription == null || !WidgetSubscriptions.Remove(subscription))
            {
                return;
            }
            // It is stopped before its handler is detached and it is disposed.
            subscription.Unsubscribe();
            subscription.DeviceSubscriptionEvent -= OnSubscriptionEvent;
            subscription.Dispose();
        }

        public void RemoveAllSubscription()
        {
            // Disposes the collection as a whole rather than going through RemoveSubscription for
            // each entry.
            WidgetSubscriptions.Dispose();
        }

        public void PauseSubscription(string name)
        {
            PauseSubscription(GetSubscription(name));
        }

        public void PauseSubscription(IDeviceDataSubscription subscription)
        {
            // Pausing only unsubscribes; the subscription stays in the collection so
            // ResumeSubscription can start it again.
            subscription?.Unsubscribe();
        }

        public void PauseAllSubscription()
        {
            // Iterates over a copy of the collection.
            WidgetSubscriptions.ToList().ForEach(PauseSubscription);
        }

        public void ResumeSubscription(string name)
        {
            ResumeSubscription(GetSubscription(name));
        }

        public void ResumeSubscription(IDeviceDataSubscription subscription)
        {
            subscription?.Subscribe();
        }

        public void ResumeAllSubscription()
        {
            WidgetSubscriptions.ToList().ForEach(ResumeSubscription);
        }

        public IDeviceDataSubscription GetSubscription(string name)
        {
            // Contains is checked before the indexer, so an unknown or null name gives null, and
            // the name-based overloads then do nothing.
            return name != null && WidgetSubscriptions.Contains(name) ? WidgetSubscriptions[name] : null;
        }

        public void Subscribe()
        {
            WidgetSubscriptions.ToList().ForEach(Subscribe);
        }

        public void Subscribe(string name)
        {
            Subscribe(GetSubscription(name));
        }

        public void Subscribe(IDeviceDataSubscription subscription)
        {
            subscription?.Subscribe();
        }

        public void UnSubscribe()
        {
            WidgetSubscriptions.ToList().ForEach(UnSubscribe);
        }

        public void UnSubscribe(string name)
        {
            UnSubscribe(GetSubscription(name));
        }

        public void UnSubscribe(IDeviceDataSubscription subscription)
        {
            subscription?.Unsubscribe();
        }
        #endregion

        #region Widget
        /// <summary>
        /// Runs the operation (popup or method) the definition names by the event, e.g. onOk.
        /// </summary>
        public bool ExecuteEvent(string eventName)
        {
            // Looks up the definition element named by the event; a missing element or one of
            // another type creates no operation.
            var definition = Definition?.GetElement(eventName);
            IOperation operation = null;
            if (definition is MethodOperationDefinition)
            {
                operation = new MethodOperation((MethodOperationDefinition)definition, this, _Log);
            }
            else if (definition is PopUpOperationDefinition)
            {
                operation = new PopupOperation((PopUpOperationDefinition)definition, this, _Log);
            }
            // False when no operation was built; otherwise whatever Execute returns.
            return operation != null && operation.Execute();
        }

        public void AddControl(IControl control)
        {
            // Null and already-held controls are ignored, so a control appears at most once.
            if (control != null && !_Controls.Contains(control))
            {
                _Controls.Add(control);
            }
        }

        /// <summary>
        /// Subscribes the features (comma-separated) the widget's rules use.
        /// </summary>
        public void AddFeature(string feature)
        {
            if (string.IsNullOrEmpty(feature) || Device.FeatureManager == null)
            {
                return;
            }
            // Example: " A, B" subscribes the list ["A", "B"] under a single id.
            _FeatureSubscriptions.Add(Device.FeatureManager.Subscribe(feature.Split(',').Select(f => f.Trim()).ToList()));
        }

        public void RemoveControl(IControl control)
        {
            _Controls.Remove(control);
        }

        public IControl GetControl(string name)
        {
            return _Controls.FirstOrDefault(c => c.Definition != null && c.Definition.Name == name);
        }

        /// <summary>
        /// Applies the controls' enableIf and includeIf rules to the current features.
        /// </summary>
        public void RefreshControls()
        {
            foreach (IControl control in _Controls.Where(c => c.Definition != null))
            {
                // Each rule is applied only when it is set; a control without one keeps its
                // current state.
                if (!string.IsNullOrEmpty(control.Definition.EnableIf))
                {
                    // All three must hold: the definition enables the control, the device is not
                    // an observer, and the features match. In observer mode, every control that
                    // has an enableIf rule is therefore disabled.
                    control.Enabled = control.Definition.Enabled && !Device.IsObserver && Device.IsFeatureSetMatch(control.Definition.EnableIf);
                }
                if (!string.IsNullOrEmpty(control.Definition.IncludeIf))
                {
                    // includeIf controls only visibility, independently of enableIf.
                    control.Visible = Device.IsFeatureSetMatch(control.Definition.IncludeIf);
                }
            }
        }

        public void RefreshFormattedValue()
        {
            BindableItemCollection.ToList().ForEach(i => i.GetFormatedText());
        }
        #endregion

        #region Data items
        /// <summary>
        /// Unknown names are ignored, and no event is raised for them.
        /// </summary>
        public void SetHotItem(string itemName)
        {
            IDataItem item = GetItem(itemName);
            if (item == null)
            {
                return;
            }
            item.IsHot = true;
            OnWidgetHotStateChanged();
        }

        /// <summary>
        /// Creates an item for any name not yet held, sets each result's value as a user value, and
        /// raises a single event after the loop.
        /// </summary>
        public void SetHotItems(DpiList<ReadResult> itemCollection)
        {
            foreach (ReadResult result in itemCollection)
            {
                GetOrCreateBindableDataItem(result.Name)?.SetUserValue(result.GetValue());
            }
            OnWidgetHotStateChanged();
        }

        public void ClearHotItem(string itemName)
        {
            IDataItem item = GetItem(itemName);
            if (item == null)
            {
                return;
            }
            item.IsHot = false;
            OnWidgetHotStateChanged();
        }

        /// <summary>
        /// Forces each result in as the device value of an item already held; names not held are
        /// skipped.
        /// </summary>
        public void ClearHotItems(DpiList<ReadResult> itemResultCollection)
        {
            foreach (ReadResult result in itemResultCollection)
            {
                GetItem(result.Name)?.ForceSetDeviceValue(result);
            }
            OnWidgetHotStateChanged();
        }

        public void ClearAllHotItems()
        {
            // Iterates over a copy of the items.
            BindableItemCollection.ToList().ForEach(i => i.IsHot = false);
            OnWidgetHotStateChanged();
        }

        public void ClearInvalidHotItems()
        {
            // Only hot items with invalid data go back to their device values; valid edits stay
            // hot.
            BindableItemCollection.Where(i => i.IsHot && i.IsInvalidData).ToList().ForEach(i => i.SetValue(i.DeviceValue));
            OnWidgetHotStateChanged();
        }

        /// <summary>
        /// A written item's edit becomes its device value; a failed one stays hot.
        /// </summary>
        public void ClearHotItems(DpiList<WriteResult> itemResultCollection)
        {
            // Bad results are skipped, so those items keep their edits and stay hot.
            foreach (WriteResult result in itemResultCollection.Where(r => !r.IsStatusBad()))
            {
                IDataItem item = GetItem(result.Name);
                if (item != null && item.IsHot)
                {
                    item.SetValue(item.Value);
                }
            }
            OnWidgetHotStateChanged();
        }

        public WriteSpecifier GetItemValue(string itemName)
        {
            return GetItem(itemName)?.GetWritableValue();
        }

        public IDataItem GetItem(string itemName)
        {
            // Contains is checked before the indexer, so unknown or null names give null instead
            // of throwing.
            return itemName != null && BindableItemCollection.Contains(itemName) ? BindableItemCollection[itemName] : null;
        }

        public void ClearControlDictionary()
        {
            // The handlers are detached before the items are dropped, because the items come from
            // the device and can outlive this controller.
            BindableItemCollection.ToList().ForEach(Unhook);
            BindableItemCollection.Clear();
        }

        public DpiList<WriteSpecifier> GetHotItems()
        {
            return ToWriteSpecifiers(BindableItemCollection.Where(i => i.IsHot));
        }

        public bool IsInValidHotItemsExist()
        {
            return BindableItemCollection.Any(i => i.IsHot && i.IsInvalidData);
        }

        public DpiList<WriteSpecifier> GetHotItemsBySource(string source)
        {
            // Matches the item definition's Source by exact string comparison.
            return ToWriteSpecifiers(BindableItemCollection.Where(i => i.IsHot && i.Definition.Source == source));
        }

        private static DpiList<WriteSpecifier> ToWriteSpecifiers(IEnumerable<IDataItem> items)
        {
            DpiList<WriteSpecifier> list = new DpiList<WriteSpecifier>();
            list.AddRange(items.Select(i => i.GetWritableValue()));
            return list;
        }

        /// <summary>
        /// Reads the widget's items again; the results update them.
        /// </summary>
        public void RefreshWidgetItems()
        {
            DpiList<ReadSpecifier> items = new DpiList<ReadSpecifier>();
            // Asks each held item for its own read specifier.
            items.AddRange(BindableItemCollection.Select(i => i.GetItemToRead()));
            // A widget with no items starts no read.
            if (items.Count > 0)
            {
                // The context gives only the mode. Passing no callback is enough, because
                // ReadAsync still updates the items from the response.
                ReadAsync(new OperationContext { OperationMode = _Mode }, items, null);
            }
        }
        #endregion

        #region Device actions
        /// <summary>
        /// Writes through the device; the callback runs in the caller's synchronization context, when it has one.
        /// </summary>
        public IAsyncResult WriteAsync(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, DeviceWriteCallback deviceWritecallback)
        {
            // Captured on the calling thread before the request starts, because the response
            // callback may run on another thread.
            SynchronizationContext caller = SynchronizationContext.Current;
            // The pre-write mediators run synchronously before the device write starts.
            MediatorCollection.ToList().ForEach(m => m.OnPreWriteAction(this, new WriteItemsEventArgs()));
            IAsyncResult result = Device.Write(context, itemsToWrite, response =>
            {
                // The mediators run on the thread that delivered the response; only the caller's
                // callback is posted.
                MediatorCollection.ToList().ForEach(m => m.OnPostWriteAction(this, new WriteResultItemsEventArgs()));
                RunIn(caller, () => deviceWritecallback?.Invoke(response));
            }, null, null);
            // Tracked with the context's mode so that Close or Dispose can cancel the request.
            Track(result, context.OperationMode);
            return result;
        }

        /// <summary>
        /// Reads through the device; the results update the widget's data items before the callback gets them, in the
        /// caller's synchronization context when it has one.
        /// </summary>
        public IAsyncResult ReadAsync(OperationContext context, DpiList<ReadSpecifier> itemsToRead, DeviceReadCallback deviceReadcallback)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            MediatorCollection.ToList().ForEach(m => m.OnPreReadAction(this, new ReadItemsEventArgs()));
            IAsyncResult result = Device.Read(context, itemsToRead, response =>
            {
                // Items are updated before the mediators and the callback run, so both see the new
                // values.
                UpdateItems(response);
                MediatorCollection.ToList().ForEach(m => m.OnPostReadAction(this, new ReadResultItemsEventArgs(response)));
                RunIn(caller, () => deviceReadcallback?.Invoke(response));
            }, null, null);
            Track(result, context.OperationMode);
            return result;
        }

        private static void RunIn(SynchronizationContext caller, Action callback)
        {
            // Without a context, for example on a thread-pool caller, the callback runs inline on
            // the response thread.
            if (caller == null)
            {
                callback();
                return;
            }
            // Post is asynchronous, so the callback runs later through the caller's context.
            caller.Post(state => callback(), null);
        }

        /// <summary>
        /// Writes the edited items; the written ones are no longer hot.
        /// </summary>
        public IAsyncResult WriteHotItemsAsync(Priorities priority, DeviceWriteCallback callback = null)
        {
            DpiList<WriteSpecifier> hotItems = GetHotItems();
            if (hotItems.Count == 0)
            {
                // With nothing hot the device is not called, and callers get null instead of an
                // IAsyncResult.
                return null;
            }
            return WriteAsync(new OperationContext { Priority = priority, OperationMode = _Mode }, hotItems, response =>
            {
                // A null response leaves every item hot.
                if (response != null)
                {
                    // This lambda is the callback WriteAsync posts to the caller's context, so hot
                    // items are cleared there, before the caller's callback runs.
                    ClearHotItems(response);
                }
                callback?.Invoke(response);
            });
        }

        private void UpdateItems(DpiList<ReadResult> response)
        {
            if (response == null)
            {
                return;
            }
            foreach (ReadResult result in response)
            {
                // Results for names this widget does not hold are ignored.
                GetItem(result.Name)?.SetDeviceValue(result);
            }
        }

        private void Track(IAsyncResult result, OperationMode mode)
        {
            if (result == null)
            {
                return;
            }
            // Track can run on different threads, and CancelRequests reads the list, so every
            // access goes through this lock.
            lock (_Requests)
            {
                // Completed requests are pruned on each add, so the list holds only recent ones.
                _Requests.RemoveAll(r => r.Key.IsCompleted);
                _Requests.Add(new KeyValuePair<IAsyncResult, OperationMode>(result, mode));
            }
        }

        public object GetValue(string itemName)
        {
            return GetItem(itemName)?.Value;
        }

        public void SetValue(string name, object value)
        {
            // Creates the item if needed and sets its value without raising WidgetHotStateChanged,
            // unlike SetUserValue.
            GetOrCreateBindableDataItem(name)?.SetValue(value);
        }

        public void SetUserValue(string name, object value)
        {
            IDataItem item = GetOrCreateBindableDataItem(name);
            if (item == null)
            {
                return;
            }
            // The user value is set first, then WidgetHotStateChanged is raised.
            item.SetUserValue(value);
            OnWidgetHotStateChanged();
        }

        /// <summary>
        /// The device's data item, held by this widget from now on.
        /// </summary>
        public IDataItem GetOrCreateBindableDataItem(string dataItemName)
        {
            IDataItem item = GetItem(dataItemName);
            if (item != null)
            {
                return item;
            }
            // The device supplies the item for this mode; from here this controller hooks its
            // events and holds it.
            item = Device.GetOrCreateDataItem(dataItemName, _Mode);
            if (item == null)
            {
                return null;
            }
            // Runs only when the item was not already held, so the handlers are attached once per
            // item.
            item.UserChangedDataItem += OnUserChangedDataItem;
            item.DeviceValueChanged += OnDeviceValueChanged;
            BindableItemCollection.Add(item);
            return item;
        }

        private void Unhook(IDataItem item)
        {
            item.UserChangedDataItem -= OnUserChangedDataItem;
            item.DeviceValueChanged -= OnDeviceValueChanged;
        }

        private void OnUserChangedDataItem(object sender, DataItemEventArgs eventArgs)
        {
            // The sender is passed on unchanged, so the mediators receive the data item itself.
            MediatorCollection.ToList().ForEach(m => m.OnPostEditAction(sender, eventArgs));
        }

        private void OnDeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            MediatorCollection.ToList().ForEach(m => m.OnDeviceValueChanged(sender, eventArgs));
        }

        public bool IsItemExists(string itemName)
        {
            return GetItem(itemName) != null;
        }
        #endregion

        #region Other
        public void SetObject(string key, object value)
        {
            _Objects[key] = value;
        }

        public object GetObject(string key)
        {
            object value;
            // A missing key gives null, the same as a stored null.
            return _Objects.TryGetValue(key, out value) ? value : null;
        }

        public void ShowControlHelp(string text)
        {
            HelpTextChanged?.Invoke(text);
        }

        public void ShowControlLabel(string text)
        {
            HelpLabelChanged?.Invoke(text);
        }
        #endregion

        public void Close()
        {
            // Deactivates and cancels pending requests before removing subscriptions and leaving
            // the device. Items, mediators and controls are kept; Dispose releases those.
            Deactivate();
            CancelRequests();
            RemoveAllSubscription();
            Device.RemoveWidget(this);
        }

        public void CancelRequests()
        {
            lock (_Requests)
            {
                // Only requests that have not completed are cancelled, each with its own mode; the
                // list is cleared in every case.
                _Requests.Where(r => !r.Key.IsCompleted).ToList().ForEach(r => Device.CancelRequest(r.Key, r.Value));
                _Requests.Clear();
            }
        }

        /// <summary>
        /// Drops the edits: hot items go back to their device values.
        /// </summary>
        public void CancelChanges()
        {
            // Iterates over a copy, since setting a value can change which items are hot.
            BindableItemCollection.Where(i => i.IsHot).ToList().ForEach(i => i.SetValue(i.DeviceValue));
            OnWidgetHotStateChanged();
        }

        /// <summary>
        /// Shows the items that failed; true when there were any.
        /// </summary>
        public bool HandleErrorWarningMessages(DpiList<ReadResult> readResponse)
        {
            // Builds one "name: status" line per Bad result; a null or all-good response gives
            // false and shows nothing.
            return ShowErrors(readResponse?.Where(r => r.IsStatusBad()).Select(r => r.Name + ": " + r.StatusCode));
        }

        public bool HandleErrorWarningMessages(DpiList<WriteResult> writeResponse)
        {
            return ShowErrors(writeResponse?.Where(r => r.IsStatusBad()).Select(r => r.Name + ": " + r.StatusCode));
        }

        private bool ShowErrors(IEnumerable<string> errors)
        {
            List<string> list = errors?.ToList();
            if (list == null || list.Count == 0)
            {
                return false;
            }
            // One failure per line in an exclamation box with an OK button, titled with the
            // widget's label from the resources.
            Device.ShowMessageBox(string.Join(Environment.NewLine, list), ResourceProvider?.GetString(Definition?.Label), MessageButtons.buttonsOk, MessageType.messageExclamation);
            return true;
        }

        public void OnWidgetHotStateChanged()
        {
            WidgetHotStateChanged?.Invoke();
        }

        /// <summary>
        /// Starts the widget's subscriptions.
        /// </summary>
        public void Activate()
        {
            // IsActive is set before the subscriptions start and the mediators are told.
            IsActive = true;
            Subscribe();
            MediatorCollection.ToList().ForEach(m => m.OnWidgetActivate());
        }

        public void Deactivate()
        {
            IsActive = false;
            UnSubscribe();
            MediatorCollection.ToList().ForEach(m => m.OnWidgetDeactivate());
        }

        public void RegisterMediator(IWidgetMediator mediator)
        {
            // Mediators are unique by name; a second one with the same name is neither added nor
            // initialized.
            if (mediator == null || MediatorCollection.Contains(mediator.Name))
            {
                return;
            }
            MediatorCollection.Add(mediator);
            // Initialized only after it is in the collection.
            mediator.Initialize();
        }

        public void UnRegisterMediator(IWidgetMediator mediator)
        {
            if (mediator != null)
            {
                // Removes whatever mediator has that name; the mediator is not disposed here.
                MediatorCollection.Remove(mediator.Name);
            }
        }

        #region Controls
        public void EnableControl(string controlName)
        {
            SetControl(controlName, c => c.Enabled = true);
        }

        public void DisableControl(string controlName)
        {
            SetControl(controlName, c => c.Enabled = false);
        }

        public void ShowControl(string controlName)
        {
            SetControl(controlName, c => c.Visible = true);
        }

        public void HideControl(string controlName)
        {
            SetControl(controlName, c => c.Visible = false);
        }

        public void EnableControls(string[] controls)
        {
            // Each name is looked up through GetControl, and names with no match are skipped.
            Array.ForEach(controls, EnableControl);
        }

        public void DisableControls(string[] controls)
        {
            Array.ForEach(controls, DisableControl);
        }

        public void ShowControls(string[] controls)
        {
            Array.ForEach(controls, ShowControl);
        }

        public void HideControls(string[] controls)
        {
            Array.ForEach(controls, HideControl);
        }

        private void SetControl(string controlName, Action<IControl> action)
        {
            // Takes the first control whose definition has the given name.
            IControl control = GetControl(controlName);
            if (control != null)
            {
                action(control);
            }
        }
        #endregion

        public void Dispose()
        {
            // Releases everything in order: pending requests, subscriptions, feature
            // subscriptions, mediators, item handlers, and finally the controls.
            CancelRequests();
            RemoveAllSubscription();
            _FeatureSubscriptions.ForEach(id => Device.FeatureManager?.Unsubscribe(id));
            _FeatureSubscriptions.Clear();
            MediatorCollection.Dispose();
            ClearControlDictionary();
            // The controls are disposed here, nested widgets among them, which Widget.Dispose
            // relies on.
            _Controls.ForEach(c => c.Dispose());
            _Controls.Clear();
        }
    }
}
