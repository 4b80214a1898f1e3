using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ralnoDex.DataTypes;
using ralnoDex.Core.Common;
using ralnoDex.Core.Data;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.Core.Localization;
using ralnoDex.Core.Subscription;
using System.Windows.Controls;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// widget controller
    /// </summary>
    public interface IWidgetController : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [is active].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is active]; otherwise, <c>false</c>.
        /// </value>
        bool IsActive { get; }

        /// <summary>
        /// Gets or sets the widget.
        /// </summary>
        /// <value>
        /// The widget.
        /// </value>
        IWidget Widget { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets One of the various Control Definitions
        /// </summary>
        ControlDefinition Definition { get; set; }

        /// <summary>
        /// Gets the bindable item collection.
        /// </summary>
        /// <value>
        /// The bindable item collection.
        /// </value>
        DataItemCollection BindableItemCollection { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is subscribable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is subscribable; otherwise, <c>false</c>.
        /// </value>
        bool IsSubscribable { get; set; }

        /// <summary>
        /// Gets the mediator collection.
        /// </summary>
        /// <value>
        /// The mediator collection.
        /// </value>
        MediatorCollection MediatorCollection { get; }

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        IDeviceModel Device { get; set; }
        
        /// <summary>
        /// Gets the resource provider.
        /// </summary>
        /// <value>
        /// The resource provider.
        /// </value>
        IResourceProvider ResourceProvider { get; }
        
        /// <summary>
        /// Provide access to the subscription collection.
        /// </summary>
        /// <value>
        /// The widget subscriptions.
        /// </value>
        DeviceDataSubscriptionCollection WidgetSubscriptions { get; }

        #endregion

        /// <summary>
        /// Prepares the controller. It returns a bool, so callers should check for false instead of
        /// assuming success.
        /// </summary>
        bool Initialize();

        /// <summary>
        /// Event to communicate widget hot state change
        /// </summary>
        event WidgetHotStateChangeDelegate WidgetHotStateChanged;

        /// <summary>
        /// Raised with the text passed to ShowControlLabel.
        /// </summary>
        event HelpLabelChangedDelegate HelpLabelChanged;

        /// <summary>
        /// Raised with the text passed to ShowControlHelp.
        /// </summary>
        event HelpTextChangedDelegate HelpTextChanged;

        #region Subscription Management Methods

        /// <summary>
        /// Creates a named subscription for the listed items at the given interval and priority.
        /// The name is the key used by the name-based overloads of Get, Remove, Pause, Resume,
        /// Subscribe and UnSubscribe below.
        /// </summary>
        IDeviceDataSubscription CreateSubscription(string name, float publishingInterval, List<string> subscriptionItems, Priorities priority);
        /// <summary>
        /// Builds a subscription from a definition instead of separate arguments.
        /// </summary>
        IDeviceDataSubscription CreateSubscription(SubscriptionDefinition subscriptionDefintion);
        /// <summary>
        /// Each name overload has a matching overload that takes the subscription object. Use
        /// whichever one the caller already holds.
        /// </summary>
        void RemoveSubscription(string name);
        void RemoveSubscription(IDeviceDataSubscription subscription);
        void RemoveAllSubscription();
        /// <summary>
        /// Pause and Resume are paired. A paused subscription needs ResumeSubscription to deliver
        /// data again.
        /// </summary>
        void PauseSubscription(string name);
        void PauseSubscription(IDeviceDataSubscription subscription);
        /// <summary>
        /// Affects every subscription held in WidgetSubscriptions, not only those this caller
        /// created.
        /// </summary>
        void PauseAllSubscription();
        void ResumeSubscription(string name);
        void ResumeSubscription(IDeviceDataSubscription subscription);
        void ResumeAllSubscription();
        /// <summary>
        /// Looks a subscription up by the name it was created with.
        /// </summary>
        IDeviceDataSubscription GetSubscription(string name);
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        void Subscribe();
        /// <summary>
        /// Subscribe and UnSubscribe each have three forms: all subscriptions, one by name, or one
        /// by object.
        /// </summary>
        void Subscribe(string name);
        void Subscribe(IDeviceDataSubscription subscription);
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        void UnSubscribe();
        void UnSubscribe(string name);
        void UnSubscribe(IDeviceDataSubscription subscription);
        /// <summary>
        /// Takes a DDSubscriptionDefinition rather than the SubscriptionDefinition used by
        /// CreateSubscription.
        /// </summary>
        IDeviceDataSubscription CreateDDSubscription(DDSubscriptionDefinition subscriptionDefintion);
        #endregion

        #region Widget Methods

        /// <summary>
        /// Executes the event.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <returns></returns>
        bool ExecuteEvent(string eventName);

        /// <summary>
        /// Adds the control.
        /// </summary>
        /// <param name="control">The control.</param>
        void AddControl(IControl control);

        /// <summary>
        /// Add one or more features from this widget.
        /// </summary>
        /// <param name="feature"></param>
        void AddFeature(string feature);

        /// <summary>
        /// Removes the control.
        /// </summary>
        /// <param name="control">The control.</param>
        void RemoveControl(IControl control);

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IControl GetControl(string name);

        /// <summary>
        /// Refreshes the controls.
        /// </summary>
        void RefreshControls();

        /// <summary>
        /// Refreshes the formatted value.
        /// </summary>
        void RefreshFormattedValue();
        #endregion

        #region Widget DataItem methods
       
        /// <summary>
        /// Sets the hot item.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        void SetHotItem(string itemName);

        /// <summary>
        /// Sets the hot items.
        /// </summary>
        /// <param name="itemCollection">The item collection.</param>
        void SetHotItems(DpiList<ReadResult> itemCollection);
        
        /// <summary>
        /// Clears the hot item.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        void ClearHotItem(string itemName);
        
        /// <summary>
        /// Clears the hot items.
        /// </summary>
        /// <param name="itemResultCollection">The item result collection.</param>
        void ClearHotItems(DpiList<ReadResult> itemResultCollection);
        
        /// <summary>
        /// Clears the hot items for current widget
        /// </summary>
        void ClearAllHotItems();
        
        /// <summary>
        /// Clears the invalid hot items.
        /// </summary>
        void ClearInvalidHotItems();
        
        /// <summary>
        /// Clears the hot items.
        /// </summary>
        /// <param name="itemResultCollection">The item result collection.</param>
        void ClearHotItems(DpiList<WriteResult> itemResultCollection);
        
        /// <summary>
        /// Gets the item value.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <returns></returns>
        WriteSpecifier GetItemValue(string itemName);

        /// <summary>
        /// Gets an item, but does -NOT- Create a new IDataItem.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <returns></returns>
        IDataItem GetItem(string itemName);
        
        /// <summary>
        /// Clears the widget control dictionary(clears the device item list)
        /// </summary>
        void ClearControlDictionary();
        
        /// <summary>
        /// Gets the hot items.
        /// </summary>
        /// <returns></returns>
        DpiList<WriteSpecifier> GetHotItems();

        /// <summary>
        /// Determines whether [is in valid hot items exist].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is in valid hot items exist]; otherwise, <c>false</c>.
        /// </returns>
        bool IsInValidHotItemsExist();

        /// <summary>
        /// Gets the hot items by source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        DpiList<WriteSpecifier> GetHotItemsBySource(string source);

        /// <summary>
        /// Refresh the widget's subscribable values
        /// </summary>
        void RefreshWidgetItems();

        #endregion

        #region Device Action Methods

        /// <summary>
        /// Writes the asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemsToWrite">The items to write.</param>
        /// <param name="deviceWritecallback">The callback.</param>
        /// <returns></returns>
        IAsyncResult WriteAsync(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, DeviceWriteCallback deviceWritecallback);

        /// <summary>
        /// Reads the asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemsToRead">The items to read.</param>
        /// <param name="deviceReadcallback">The callback.</param>
        /// <returns></returns>
        IAsyncResult ReadAsync(OperationContext context, DpiList<ReadSpecifier> itemsToRead, DeviceReadCallback deviceReadcallback);

        /// <summary>
        /// Writes all hot write items to the device.
        /// </summary>
        /// <returns></returns>
        IAsyncResult WriteHotItemsAsync(Priorities priority, DeviceWriteCallback callback = null);

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <returns></returns>
        object GetValue(string itemName);
        
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        void SetValue(string name, object value);

        /// <summary>
        /// Method specific operation specifier SetValue
        /// This sets a Dpi value and sets it as a hot write item.
        /// The source of the hot item is the widget.
        /// </summary>
        /// <param name="name">Item Name to set value.</param>
        /// <param name="value">Item value which to be set.</param>
        void SetUserValue(string name, object value);
        
        /// <summary>
        /// Gets or creates the bindable data item.
        /// </summary>
        /// <param name="dataItemName">Name of the data item.</param>
        /// <returns></returns>
        IDataItem GetOrCreateBindableDataItem(string dataItemName);

        /// <summary>
        /// Determines whether [is item exists] [the specified item name].
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <returns>
        ///   <c>true</c> if [is item exists] [the specified item name]; otherwise, <c>false</c>.
        /// </returns>
        bool IsItemExists(string itemName);
        #endregion

        #region OTHER
        /// <summary>
        /// A general key-value store on the controller. GetObject returns an object, so callers
        /// must cast the result to the type stored under that key.
        /// </summary>
        void SetObject(string key, object value);
        Object GetObject(string key);
        /// <summary>
        /// Displays help text for a control. This text is what HelpTextChanged reports.
        /// </summary>
        void ShowControlHelp(string text);
        /// <summary>
        /// Displays a label for a control. This text is what HelpLabelChanged reports.
        /// </summary>
        void ShowControlLabel(string text);
        #endregion

        /// <summary>
        /// Close the widget
        /// </summary>
        void Close();

        /// <summary>
        /// Cancels outstanding requests. It is separate from CancelChanges, which clears hot items
        /// instead.
        /// </summary>
        void CancelRequests();

        /// <summary>
        /// Cancel the changes in the widget. Will clear hot items.
        /// </summary>
        void CancelChanges();

        /// <summary>
        /// Handles the error warning messages.
        /// </summary>
        /// <param name="readResponse">The read response.</param>
        /// <returns></returns>
        bool HandleErrorWarningMessages( DpiList<ReadResult> readResponse );

        /// <summary>
        /// Handles the error warning messages.
        /// </summary>
        /// <param name="writeResponse">The write response.</param>
        /// <returns></returns>
        bool HandleErrorWarningMessages( DpiList<WriteResult> writeResponse );

        /// <summary>
        /// when WidgetHostState is changed this needs to be called in the widget, so that
        /// hot value and isundable can be refreshed on the controls 
        /// </summary>
        void OnWidgetHotStateChanged();

        /// <summary>
        /// Activates this instance.
        /// </summary>
        void Activate();

        /// <summary>
        /// Deactivates this instance.
        /// </summary>
        void Deactivate();

        #region Mediators
        /// <summary>
        /// Registers the mediator.
        /// </summary>
        /// <param name="mediator">The mediator.</param>
        void RegisterMediator(IWidgetMediator mediator);
        /// <summary>
        /// Uns the register mediator.
        /// </summary>
        /// <param name="mediator">The mediator.</param>
        void UnRegisterMediator(IWidgetMediator mediator);
        #endregion

        #region Control Methods
        /// <summary>
        /// Targets one control by name. Names are the same ones GetControl accepts.
        /// </summary>
        void EnableControl(string controlName);
        void DisableControl(string controlName);
        void ShowControl(string controlName);
        void HideControl(string controlName);

        /// <summary>
        /// Array forms of the single-control methods above, for changing several controls in one
        /// call.
        /// </summary>
        void EnableControls(string[] controls);
        void DisableControls(string[] controls);
        void ShowControls(string[] controls);
        void HideControls(string[] controls);
        #endregion
    }
}
