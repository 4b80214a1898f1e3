using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Data;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Feature;
using ralnoDex.Core.Formatters;
using ralnoDex.Core.Interfaces;
using ralnoDex.Core.Localization;
using ralnoDex.Core.Log;
using ralnoDex.Core.UI;
using ralnoDex.Core.UI.Validators;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using System;

namespace ralnoDex.Core.Device
{
    /// <summary>
    /// Interface for providing access to device information and communication channel.
    /// </summary>
    public interface IDeviceModel : IDisposable
    {
        /// <summary>
        /// The services and configuration the device model hands to widgets and data items.
        /// </summary>
        IControlFactory ControlFactory { get; }
        UIConfiguration UIConfiguration { get; }
        ILogger Logger { get; }
        WidgetCollection WidgetCollection { get; }
        IFrameUi FrameUi { get; }
        bool IsObserver { get; }
        IValidatorManager ValidatorManager { get; }
        IDPIContainer Container { get; }
        DeviceType DeviceDefinition { get; }
        IDPIPackage Package { get; }
        ITypeLoader TypeLoader { get; }
        FDADeviceConfiguration FDADeviceConfiguration { get; }
        IResourceProvider ResourceProvider { get; }
        IFeatureManager FeatureManager { get; }
        IFormatterManager FormatterManager { get; }
        IFdiDeviceModel FdiDeviceModel { get; }

        /// <summary>
        /// Online communication is available only between EnableCommunication and
        /// DisableCommunication.
        /// </summary>
        bool EnableCommunication(IOnlineCommunicationChannel communicationChannel);
        bool DisableCommunication();

        /// <summary>
        /// Without an item list, the configured upload items are used. The list overload limits the
        /// upload to the given items.
        /// </summary>
        IAsyncResult BeginUpload(Guid invokeId, ProgressCallback progressCallback, AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback, object asyncState);
        IAsyncResult BeginUpload(Guid invokeId, DpiList<ReadSpecifier> uploadItems, ProgressCallback progressCallback, AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback, object asyncState);
        bool EndUpload(IAsyncResult asyncResult);

        /// <summary>
        /// Download mirrors upload: it takes the configured items, or the given list.
        /// </summary>
        IAsyncResult BeginDownload(Guid invokeId, ProgressCallback progressCallback, AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback, object asyncState);
        IAsyncResult BeginDownload(Guid invokeId, DpiList<ReadSpecifier> downloadItems, ProgressCallback progressCallback, AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback, object asyncState);
        bool EndDownload(IAsyncResult asyncResult);

        /// <summary>
        /// Takes the IAsyncResult returned by BeginUpload or BeginDownload.
        /// </summary>
        void CancelUploadDownload(IAsyncResult asyncResult);
        void AddWidget(IWidgetController widget);
        void RemoveWidget(IWidgetController widget);
        IWidgetController GetWidget(string name);
        void RefreshWidgets();
        void RemoveAllWidgets();
        void LaunchPopup(string popupName);
        void LaunchMethod(string methodName);
        /// <summary>
        /// The operation mode decides whether the item is backed by the offline data set or by the
        /// device.
        /// </summary>
        IDataItem CreateBindableDataItem(string dataItemName, Common.OperationMode operationMode);
        IValidator GetValidator(string name);
        /// <summary>
        /// Returns the existing item with this name, or creates one. Use it when a duplicate item
        /// must be avoided.
        /// </summary>
        IDataItem GetOrCreateDataItem(string name, Common.OperationMode mode);
        void AddDataItem(IDataItem variable);
        IDataItem GetDataItem(string name);
        bool HasItem(string name);
        void RefreshFormattedValue();

        /// <summary>
        /// Raised with the new online state. OnOnlineStateChange is the method that reports a
        /// change.
        /// </summary>
        event OnlineStateChangeEventDelegate OnlineStateChangedEvent;
        void NotifyAuditTrailEvents(DpiList<AuditTrailNotification> auditTrailNotification, string description, bool isOnlineNotification);
        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button, MessageType messageType);
        /// <summary>
        /// defaultResult sets the result to use when no button decides it.
        /// </summary>
        MessageBoxResult ShowMessageBox(string msgContent, string title, MessageButtons msgBoxBtn, MessageType msgType, MessageBoxResult defaultResult);
        /// <summary>
        /// The returned Guid identifies the progress display for UpdateProgress and
        /// EndShowProgress. cancelCallback is invoked when the user cancels.
        /// </summary>
        Guid ShowProgress(string message, CancelEventHandler cancelCallback);

        void UpdateProgress(ProgressInfo progressInfo);
        void EndShowProgress(ProgressInfo progressInfo);

        void OnOnlineStateChange(bool state);

        /// <summary>
        /// To initialize the device model
        /// </summary>
        /// <returns>Returns true if the device model is initialized, else returns false</returns>
        bool Initialize();

        /// <summary>
        /// Read the list of variables
        /// </summary>
        /// <param name="context">Context - Information of the current error and operation mode</param>
        /// <param name="itemsToRead">Variables to read.</param>
        /// <param name="readCallback">Callback object to be called after read is successful</param>
        /// <param name="callback">Asynchoronous callback after read is completed.</param>
        /// <param name="asyncState">State of the asynchronous callback.</param>
        /// <returns>Returns the Async interface.</returns>
        IAsyncResult Read(OperationContext context, DpiList<ReadSpecifier> itemsToRead, DeviceReadCallback readCallback, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Write the values to the respective variables
        /// </summary>
        /// <param name="context">Information of the current error and operation mode.</param>
        /// <param name="itemsToWrite">List of variables which needs to be written.</param>
        /// <param name="writeCallback">Callback object to be called after write is successful</param>
        /// <param name="callback">Asynchoronous callback after Write is completed.</param>
        /// <param name="asyncState">State of the asynchronous callback.</param>
        /// <returns>Returns the Async interface.</returns>
        IAsyncResult Write(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, DeviceWriteCallback writeCallback, AsyncCallback callback, object asyncState);

        /// <summary>
        /// To cancel the read/write request
        /// </summary>
        /// <param name="asyncResult">Async Result - Async result instance byref.</param>
        /// <param name="operationMode">Specifies whether the operation was done in offline or online mode.</param>
        void CancelRequest(IAsyncResult asyncResult, Common.OperationMode operationMode);

        /// <summary>
        /// These are shortcuts to FeatureManager and FormatterManager.
        /// </summary>
        bool IsFeatureEnabled(string name);

        bool IsFeatureSetMatch(string exprn);

        string GetFormattedText(string formatterType, object value, string displayFormat);
    }
}
