using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Interfaces
{
    /// <summary>
    /// The host frame's services for the plugin: audit trail notices, message boxes, progress
    /// dialogs, popups, methods and opening or closing the DTM UI. It is IDisposable, so whoever
    /// creates it owns its disposal. Progress is a three-step protocol. ShowProgress returns a
    /// Guid, then UpdateProgress and EndShowProgress take a ProgressInfo. The cancel callback given
    /// to ShowProgress is how a user cancel reaches the caller. Opening and closing the DTM UI use
    /// the Begin/End asynchronous pattern. Each Begin call needs a matching End call with the same
    /// IAsyncResult. The Guid returned by EndOpenDtmUi is an invoke identifier, and BeginCloseDtmUi
    /// takes a Guid invokeId, so keep that Guid until the UI is closed. The ShowMessageBox
    /// overloads add caption, buttons, message type and default result in that order. Each returns
    /// the MessageBoxResult the user picked. NotifyAuditTrailEvents only notifies when audit trail
    /// events are enabled, so calling it is not proof that anything was recorded.
    /// </summary>
    public interface IFrameUi : IDisposable
    {
        /// <summary>
        /// Raised for a popup request. LaunchPopup takes the popup name, and subscribers to this
        /// event decide how the popup is shown.
        /// </summary>
        event ShowPopupDelegate ShowPopup;

        /// <summary>
        /// Raised for a method request. LaunchMethod takes the method name, and subscribers to this
        /// event decide how the method is shown.
        /// </summary>
        event ShowMethodDelegate ShowMethod;

        /// <summary>
        /// Notify AuditTrail Event only if it is enabled
        /// on Audit Trail events.
        /// </summary>
        /// <param name="auditTrailNotifications">The audit trail notifications.</param>
        /// <param name="additionalDescription">Any Additional Description.</param>
        /// <param name="isOnlineNotification">Determines if the notification is to be a notification in the online or offline UI.</param>
        void NotifyAuditTrailEvents(DpiList<AuditTrailNotification> auditTrailNotifications, string additionalDescription, bool isOnlineNotification);

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText);

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button);

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button, MessageType messageType);

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, 
                                        string caption, 
                                        MessageButtons button,
                                        MessageType messageType, 
                                        MessageBoxResult defaultResult);

        /// <summary>
        /// Shows the progress.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="cancelCallback">The cancel callback.</param>
        /// <returns></returns>
        Guid ShowProgress(string message, CancelEventHandler cancelCallback);

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="progressInfo">The progress information.</param>
        void UpdateProgress(ProgressInfo progressInfo);
        
        /// <summary>
        /// Ends the show progress.
        /// </summary>
        /// <param name="progressInfo">The progress information.</param>
        void EndShowProgress(ProgressInfo progressInfo);
        
        /// <summary>
        /// Launches the popup.
        /// </summary>
        /// <param name="popupName">Name of the popup.</param>
        void LaunchPopup(string popupName);

        /// <summary>
        /// Launches the method.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        void LaunchMethod(string methodName);

        /// <summary>
        /// Begins to open the DTM UI.
        /// </summary>
        /// <param name="isModelUi">if set to <c>true</c> [model UI]; otherwise we are opening a DD menu.</param>
        /// <param name="functionId">The function identifier.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">User account data for callback.</param>
        /// <returns></returns>
        IAsyncResult BeginOpenDtmUi(bool isModelUi, Guid functionId, AsyncCallback callback, Object asyncState);

        /// <summary>
        /// Ends to open the DTM UI.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns></returns>
        Guid EndOpenDtmUi(IAsyncResult asyncResult);

        /// <summary>
        /// Begins to close the DTM UI.
        /// </summary>
        /// <param name="invokeId">The invoke identifier.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">Any user state data for callback.</param>
        /// <returns></returns>
        IAsyncResult BeginCloseDtmUi(Guid invokeId, AsyncCallback callback, Object asyncState);

        /// <summary>
        /// Ends to close the DTM UI.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        void EndCloseDtmUi(IAsyncResult asyncResult);
    }
}
