using System;
using System.Collections.Generic;
using System.Linq;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Subscription;
using ralnoDex.Core.UI;
using ralnoDex.Core.Delegates;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Formatters
{
    /// <summary>
    /// Formatter Manager Class implements IFormatterManager 
    /// and Responsible for Initialize, Cleanup and Others related to Formatters
    /// </summary>
    public class FormatterManager : IFormatterManager, IDisposable
    {
        #region Delegate
        /// <summary>
        /// Both events keep their own private delegate fields with explicit add/remove, so the
        /// class can check them for null and raise them directly from several methods below.
        /// </summary>
        private FormattersReadCompleteDelegate _FormatterReadComplete = null;
        /// <summary>
        /// Events on Formatter Read Completed.
        /// </summary>
        public event FormattersReadCompleteDelegate FormattersReadComplete
        {
            add
            {
                _FormatterReadComplete += value;
            }
            remove
            {
                _FormatterReadComplete -= value;
            }
        }
        private FormatterValueChangedDelegate _FormatterValueChanged = null;
        /// <summary>
        /// Events on Formatter Value Changed.
        /// </summary>
        public event FormatterValueChangedDelegate FormatterValueChanged
        {
            add
            {
                _FormatterValueChanged += value;
            }
            remove
            {
                _FormatterValueChanged -= value;
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// It provides an instance of device which contains FdaConfiguration, Modes, Widgets.
        /// </summary>
        private IDeviceModel _Device = null;
        /// <summary>
        /// It is responsible for logging information/exceptions raised.
        /// </summary>
        private ILogger _Log = null;
        /// <summary>
        /// Dictionary of Formatter's which stores Formatter name and Formatter object
        /// </summary>
        private Dictionary<string, IFormatter> _FormatterDictionary = null;
        /// <summary>
        /// To hold the subciption ID with subscription object for the query subscriptions
        /// </summary>
        private Dictionary<string, IDeviceDataSubscription> _SubscriptionMap = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FormatterManager"/> class.
        /// </summary>
        /// <param name="device">Device.</param>
        /// <param name="logger">Logger.</param>
        public FormatterManager(IDeviceModel device, ILogger logger)
        {
            _Log = logger;
            _Device = device;
            _FormatterDictionary = new Dictionary<string, IFormatter>();
            _SubscriptionMap = new Dictionary<string, IDeviceDataSubscription>();
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// It will initialize the Formatter Manager.
        /// Validate all arguments to ensure non null before proceeding.
        /// Loads Formatter from FdaConfiguration and parse the Formatters and assign it to dictionary. 
        /// </summary>
        /// <returns>true if successfully initialize the Formatter Manager otherwise false</returns>
        public bool Initialize()
        {
            bool status = true;
            if (_Device == null || _Device.FDADeviceConfiguration == null)
            {
                _Log.Error($"FormatterManager :: InitializeFormatters : Failed to initialize Formatter, FDADeviceConfiguration pointer is null", LogType.Application);

                return false;
            }

            // To get Formatter Section
            Section formatterSection = _Device.FDADeviceConfiguration.GetSection("formatterSection");
            if (formatterSection == null)
            {
                _Log.Error($"FormatterManager :: InitializeFormatters : Failed to initialize Formatter, error getting formatter or not defined", LogType.Application);
                return false;
            }


            // Every child of the section must be a FormatterDefinition, because foreach casts each
            // element and throws InvalidCastException on any other type. A null child passes the
            // cast and is skipped below.
            foreach (FormatterDefinition formatter in formatterSection.Children)
            {
                if (formatter == null)
                {
                    // Null entries are logged at Info level only and do not lower the returned
                    // status.
                    _Log.Info($"FormatterManager :: InitializeFormatters : Failed to initialize a formatter, formatter Definition in null", LogType.Application);
                    continue;
                }

                // check to make sure we don't have dups
                if (_FormatterDictionary.ContainsKey(formatter.Name))
                {
                    // The first definition with a given name wins, and later ones are dropped
                    // without lowering the status. This check also keeps the Add in
                    // CreateFormatter from throwing on a duplicate key.
                    continue;
                }

                // &= lets one failed formatter turn the result false while the loop still creates
                // the rest. For example, three definitions with the second failing give false,
                // with two formatters loaded.
                status &= CreateFormatter(formatter);
            }//Loop ends

            return status;
        }

        /// <summary>
        /// Create the Formatter based on its definition and which all will be part of formatter configuration section
        /// While creating the Formatter it will subscribe for the FormatterValue Changed event with OnFormatterValueChanged method
        /// which will get called when ever there is a change in formatter value.
        /// </summary>
        /// <returns>true if formatter was created and added to the Formatter dictionary else false</returns>
        /// <param name="definition">Formatter Definition object.</param>
        private bool CreateFormatter(FormatterDefinition definition)
        {
            bool status = false;
            IFormatter formatter = null;

            if (_Device == null || _Device.TypeLoader == null)
            {
                _Log.Error($"FormatterManager :: InitializeFormatters : Failed to initialize a formatter {definition.Name}, TypeLoader is null", LogType.Application);
                return status;
            }

            // definition.Type is resolved by the device's TypeLoader. A null result means the name
            // could not be loaded, and this formatter is left out.
            var type = _Device.TypeLoader.LoadType(definition.Type);
            if (type == null)
            {
                _Log.Error($"FormatterManager :: InitializeFormatters : Failed to initialize a formatter Type for {definition.Name} and Type {definition.Type}", LogType.Application);
                return status;
            }

            // Initialize to help us cast any result as type changes
            try
            {
                // Every formatter type needs a public constructor taking (IDeviceModel,
                // FormatterDefinition, ILogger) in that order, as the formatters in this folder
                // have. A missing constructor, or one that throws, lands in the catch below. 'as'
                // yields null for a type that does not implement IFormatter.
                formatter = Activator.CreateInstance(type, _Device, definition, _Log) as IFormatter;
            }
            catch (Exception ex)
            {
                _Log.Exception($"FormatterManager :: InitializeFormatters : Failed to create Formatter Type instance for the type {type}", ex, LogType.Application);
                return status;
            }

            if (formatter == null)
            {
                _Log.Error($"FormatterManager :: InitializeFormatters : Failed to create Formatter Type instance for the type {type}", LogType.Application);
                return status;
            }

            // The handler is hooked before the formatter is stored, so every stored formatter
            // forwards its changes. Dispose unhooks the same handler.
            formatter.FormatterValueChanged += new FormatterValueChangedDelegate(OnFormatterValueChanged);

            _FormatterDictionary.Add(definition.Name, formatter);

            return true;
        }

        /// <summary>
        /// To get the formatter based on the Formatter name .
        /// </summary>
        /// <returns>IFormatter object</returns>
        /// <param name="name">Name of the Formatter</param>
        private IFormatter GetFormatter(string name)
        {
            if (_FormatterDictionary == null)
            {
                _Log.Error($"FormatterManager :: GetFormatter : Failed to get formatter, formatter collection is null", LogType.Application);
                return null;
            }

            if (string.IsNullOrEmpty(name))
            {
                _Log.Error($"FormatterManager :: GetFormatter : Failed to get formatter, argument is null", LogType.Application);
                return null;
            }

            // Unknown names return null instead of throwing, and every caller here treats null as
            // skip or fall back.
            if (!_FormatterDictionary.ContainsKey(name))
            {
                _Log.Error($"FormatterManager :: GetFormatter : Failed to get formatter, Formatter is not initialized or not part of formatter section", LogType.Application);
                return null;
            }

            return _FormatterDictionary[name];
        }

        #region GetFormattedUIText
        /// <summary>
        /// To get the formatted text for the Device Data value. It will first find the formatter based on the formatter type and then
        /// call IFormatter.Format to get formatted text.
        /// </summary>
        /// <returns>The formatted text.</returns>
        /// <param name="formatterType">Formatter type.</param>
        /// <param name="value">Value.</param>
        /// <param name="formatString">Format string.</param>       
        public string GetFormattedText(string formatterType, object value, string formatString)
        {
            string formattedText = string.Empty;

            // This returns early only when both the type and the value are missing. A missing type
            // with a value goes on and reaches the fallback below.
            if (string.IsNullOrEmpty(formatterType) && value == null)
            {
                _Log.Error($"FormatterManager :: GetFormattedText : Failed to get formatter text, formatterType or value will be null", LogType.Application);
                return formattedText;
            }

            IFormatter formatter = GetFormatter(formatterType);
            if (formatter != null)
            {
                formattedText = formatter.Format(value, formatString);
            }
            else
            {
                // When no formatter matches, the raw value text is returned, or an empty string
                // for a null value.
                formattedText = value?.ToString() ?? string.Empty;
                _Log.Error($"FormatterManager :: GetFormatterText : Failed to get formatter for the formatterType {formatterType}", LogType.Application);
            }

            return formattedText;
        }
        #endregion

        #region Subsciption Code

        /// <summary>
        /// Subscribe for Formatter registered variables. 
        /// It internally create DeviceDataSubscription with the Formatter registered items
        /// It also saves the subscription obj for subscription id for later use while unsubscribe.
        /// Add DeviceSubscriptionEvent on which Subscription will notify and internaly will call formatter updated value method and
        /// also notify in call the formatters user registered for subscription using FormatterValueChangedDelegate.
        /// Call Subscribe on  Subscription which will read items from device using Dataprovider
        /// </summary>
        /// <returns>Generate Subscription ID and return</returns>
        /// <param name="formatters">List of Formatters</param>       
        public string Subscribe(List<string> formatters)
        {
            if (formatters == null)
            {
                _Log.Error("FormatterManager::Subscribe:Argument is null, failed to read the formatters", LogType.Application);
                return string.Empty;
            }

            // The subscription's own ID is a fresh Guid, separate from the key returned to the
            // caller, and Unsubscribe takes only the returned key.
            DeviceDataIntervalSubscription subscription = new DeviceDataIntervalSubscription(Guid.NewGuid().ToString(), _Device, 5f);

            //Get Formatter Objects and from that object get formatter items
            foreach (string formatter in formatters)
            {
                if (string.IsNullOrEmpty(formatter))
                {
                    continue;
                }

                // Empty or unknown names and formatters without device items are skipped. A list
                // naming only Date, Float or Generic formatters therefore ends with nothing to
                // read.
                IFormatter formatterObj = GetFormatter(formatter);
                if (formatterObj == null)
                {
                    continue;
                }

                DpiList<ReadSpecifier> items = formatterObj.GetFormatterItems();
                if (items == null || items.Count == 0)
                {
                    continue;
                }

                //Adding Formatter Items to subscription
                subscription.AddItems(items);
            }//Loop Ends

            DpiList<ReadSpecifier> executeItems = subscription.GetItems();
            if (executeItems == null || executeItems.Count == 0)
            {
                // With nothing to read, listeners still get one FormatterValueChanged with an
                // empty name, and the caller gets an empty ID. Nothing is stored, so Unsubscribe
                // on that ID does nothing.
                if (_FormatterValueChanged != null)
                {
                    _FormatterValueChanged(string.Empty);
                }
                subscription = null;
                return string.Empty;
            }

            //Save The subscriptionID an subscription object in a Hashmap so that while unsubscribing we can easily fetch the subscription obj
            string subscriptionID = Guid.NewGuid().ToString();
            // The entry is stored before Subscribe, so Unsubscribe and Dispose can already find it
            // while reads run.
            _SubscriptionMap.Add(subscriptionID, subscription);

            //Operation Mode
            var opMode = OperationMode.Online;
            // The mode comes from the first widget only. With no widgets, or a first widget
            // without a Widget, it stays Online.
            if (_Device != null)
            {
                IDeviceModel device = _Device;
                if (device != null && device.WidgetCollection.Count > 0)
                {
                    IWidgetController wid = device.WidgetCollection.First();
                    if (wid != null && wid.Widget != null)
                    {
                        opMode = wid.Widget.Mode;
                    }
                }
            }
            subscription.OperationMode = opMode;

            //we always want to get Formatter Data Fast
            subscription.Priority = Priorities.Critical;

            //Subscribe each formatter for there individual items. 
            //But for each subscription event this method will be called and it will call the formatter and check on formatter changed event it is call the registered delegate from Formatter Manager.
            subscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnFormatterSubscriptionEvent);

            // The handler is attached before this call, so results delivered while subscribing
            // reach OnFormatterSubscriptionEvent.
            subscription.Subscribe();

            return subscriptionID;
        }

        /// <summary>
        /// To Subscribe for all formatters. this is used while performing Write Operation to refresh the current all value.
        /// </summary>
        /// <param name="operationMode">Operation Mode.</param>       
        public void SubscribeAll(OperationMode operationMode)
        {
            if (_FormatterDictionary == null)
            {
                return;
            }

            // This subscription is not added to _SubscriptionMap and no ID is returned for it, so
            // Unsubscribe and Dispose do not reach it. Its handler is
            // OnAllFormatterSubscriptionEvent.
            DeviceDataSubscription subscription = new DeviceDataSubscription(Guid.NewGuid().ToString(), _Device);

            foreach (string key in _FormatterDictionary.Keys)
            {
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }

                IFormatter formatter = _FormatterDictionary[key];
                if (formatter == null)
                {
                    continue;
                }

                DpiList<ReadSpecifier> items = formatter.GetFormatterItems();
                if (items == null || items.Count == 0)
                {
                    continue;
                }
                subscription.AddItems(items);
            }//Loop Ends

            DpiList<ReadSpecifier> executeItems = subscription.GetItems();
            if (executeItems == null || executeItems.Count == 0)
            {
                // With nothing to read, FormattersReadComplete is raised without any device read,
                // so callers waiting for the refresh still get the event.
                if (_FormatterReadComplete != null)
                {
                    _FormatterReadComplete();
                }
                subscription = null;
            }
            else
            {
                //Operation Mode
                subscription.OperationMode = operationMode;

                //we always want to get Formatter Data Fast
                subscription.Priority = Priorities.Critical;

                //Subscribe each formatter for there individual items. 
                //But for each subscription event this method will be called and it will call the formatter and check on formatter changed event it is call the registered delegate from Formatter Manager.
                subscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnAllFormatterSubscriptionEvent);

                //Subscribe it will raise DeviceSubscriptionEvent
                subscription.Subscribe();
            }
        }

        /// <summary>
        /// To Unsubscribe for the subscription.
        /// It will first find the based on the Subscription ID then call Unsubscribe on Subscription,
        /// Remove the event registered, dispose  subscription object.
        /// </summary>
        /// <param name="subscriptionId">Subscription ID</param>
        public void Unsubscribe(string subscriptionId)
        {
            if (string.IsNullOrEmpty(subscriptionId) || _SubscriptionMap == null)
            {
                return;
            }

            IDeviceDataSubscription subscription;
            // Unknown IDs are ignored, including the empty ID returned when Subscribe found
            // nothing to read.
            if (!_SubscriptionMap.TryGetValue(subscriptionId, out subscription))
            {
                return;
            }
            // The entry is removed before the null check, so a null entry is also cleared from the
            // map.
            _SubscriptionMap.Remove(subscriptionId);

            if (subscription == null)
            {
                return;
            }

            //This will call stop to thread and clear all itmes 
            subscription.Unsubscribe();
            subscription.DeviceSubscriptionEvent -= OnFormatterSubscriptionEvent;
            subscription.Dispose();
            subscription = null;
        }

        #region IFormatter Values
        /// <summary>
        /// From the Device Core Read Response filtering needed item Read Response and return them 
        /// </summary>
        /// <returns>Formatter Read Result</returns>
        /// <param name="response">All Device Read Response items.</param>
        /// <param name="formatter">Formatter Object.</param>
        private DpiList<ReadResult> GetFormatterValues(DpiList<ReadResult> response, IFormatter formatter)
        {
            if (response == null || formatter == null)
            {
                return null;
            }

            DpiList<ReadSpecifier> formatterItems = formatter.GetFormatterItems();
            if (formatterItems == null || formatterItems.Count == 0)
            {
                // Null here, rather than an empty list, means the formatter reads nothing from the
                // device.
                return null;
            }

            DpiList<ReadResult> formatterResult = new DpiList<ReadResult>();
            foreach (ReadResult resItem in response)
            {
                if (resItem == null)
                {
                    continue;
                }

                // Results are matched by ReadSpecifier name and keep the response order. A name
                // repeated in the response is passed on each time.
                ReadSpecifier spec = formatterItems.Find(R => R.Name.Equals(resItem.Name));
                if (spec == null)
                {
                    continue;
                }

                formatterResult.Add(resItem);

            }//Loop ends

            return formatterResult;
        }
        #endregion
        #endregion
        #endregion

        #region Private Function

        /// <summary>
        /// Called when current formatter value is changed.
        /// it raises FormatterValueChanged event. 
        /// Delegate subscribed by user will be called. 
        /// </summary>
        /// <param name="formatterName">Formatter name.</param>
        private void OnFormatterValueChanged(string formatterName)
        {
            if (_FormatterValueChanged != null)
            {
                _FormatterValueChanged(formatterName);
            }
        }



        /// <summary>
        /// Called on formatter subscription event which is raised by the Subscription (DeviceDataSubscription/DeviceDataDataSubscription)
        /// Read Result send as part of eventargs.
        /// loop through each available Formatter and check whether Formatter contains response then to read result and pass to formatters.
        /// To avoid updating properties and field availabe in other formatters.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void OnFormatterSubscriptionEvent(object sender, ReadResultItemsEventArgs eventArgs)
        {
            if (eventArgs == null || eventArgs.Response == null || _FormatterDictionary == null)
            {
                return;
            }

            foreach (IFormatter formatter in _FormatterDictionary.Values)
            {
                if (formatter == null)
                {
                    continue;
                }

                //Read Result containing the formatter items 
                DpiList<ReadResult> formatterReadResult = GetFormatterValues(eventArgs.Response, formatter);
                // Formatters whose items are absent from this response are left untouched, so one
                // subscription's results never reach another formatter's UpdateValues.
                if (formatterReadResult == null || formatterReadResult.Count == 0)
                {
                    continue;//no formatter response 
                }

                formatter.UpdateValues(formatterReadResult);
            }
        }

        /// <summary>
        /// Called on all formatter subscription event which is raised by the Subscription (DeviceDataSubscription/DeviceDataDataSubscription)
        /// Read Result send as part of eventargs.
        /// To Loop through each available Formatter and check whether Formatter contains response then to read result and pass to formatters.
        /// if user subscribed for all formatters then this functions is called 
        /// and intern update formatter and notify the subscribed user.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void OnAllFormatterSubscriptionEvent(object sender, ReadResultItemsEventArgs eventArgs)
        {
            if (eventArgs == null || eventArgs.Response == null || _FormatterDictionary == null)
            {
                return;
            }

            foreach (IFormatter formatter in _FormatterDictionary.Values)
            {
                if (formatter == null)
                {
                    continue;
                }

                //Read Result containing the formatter items 
                DpiList<ReadResult> formatterReadResult = GetFormatterValues(eventArgs.Response, formatter);
                // Unlike OnFormatterSubscriptionEvent, an empty result still reaches UpdateValues
                // here. Only formatters without items (null) are skipped.
                if (formatterReadResult == null)
                {
                    continue;//no formatter response 
                }

                formatter.UpdateValues(formatterReadResult);

            }

            // This is raised once, after every formatter has been updated, so listeners read the
            // refreshed values.
            if (_FormatterReadComplete != null)
            {
                _FormatterReadComplete();
            }
        }
        #endregion

        #region Clean_up
        /// <summary>
        /// Releases all resource used by the <see cref="FormatterManager"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// For each Formatter remove event subscription for Formatter changed, Formatter dispose.
        /// and if there is any pending subscription do unsubscribe, remove all events registered for subscriptions and dispose the subscriptions.
        /// </summary>
        /// <param name="disposable">bool value to indicate Dispose.</param>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                // Formatter Manager Cleanup
                if (_FormatterDictionary != null)
                {
                    // Formatters are emptied first. An event that arrives before the subscriptions
                    // below stop finds _FormatterDictionary null and returns at the handler guard.
                    foreach (var entry in _FormatterDictionary)
                    {
                        IFormatter formatter = entry.Value;
                        if (formatter == null)
                        {
                            continue;
                        }

                        formatter.FormatterValueChanged -= OnFormatterValueChanged;
                        formatter.Dispose();
                        formatter = null;
                    }

                    _FormatterDictionary.Clear();
                    _FormatterDictionary = null;
                }

                // DeviceDataSubscription Cleanup
                if (_SubscriptionMap != null)
                {
                    // The loop runs over a copy of the values, so the map itself can change while
                    // subscriptions are shut down.
                    var subscriptions = _SubscriptionMap.Values.ToList();
                    foreach (var subscription in subscriptions)
                    {
                        if (subscription == null)
                        {
                            continue;
                        }

                        // The handler is detached before Unsubscribe, so nothing reaches this
                        // manager during shutdown.
                        subscription.DeviceSubscriptionEvent -= OnFormatterSubscriptionEvent;
                        subscription.Unsubscribe();
                        subscription.Dispose();
                    }
                    _SubscriptionMap.Clear();
                    _SubscriptionMap = null;
                }

                if (_Device != null)
                {
                    _Device = null;
                }

                if (_Log != null)
                {
                    _Log = null;
                }
            }
        }
        #endregion
    }
}
