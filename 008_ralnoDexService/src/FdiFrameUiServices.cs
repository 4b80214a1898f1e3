/*
 * Adapts the FDI frame's UI to the service's IFrameUi: it opens and closes DTM UIs, raises method
 * and popup requests as events, sends audit trail notices, and shows message boxes, converting
 * between the service's types and the FDI and WPF types. Callers get Guids instead of frame
 * handles. EndOpenDtmUi and ShowProgress store a new Guid in a map, and BeginCloseDtmUi,
 * UpdateProgress and EndShowProgress look that Guid up again. The add, remove and lookup helpers
 * lock the map they use.
 */
using System;
using System.Collections.Generic;
using Fdi;
using Fdi.Frame;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Interfaces;
using ralnoDex.DataTypes;

namespace ralnoDex.Service
{
    public class FdiFrameUiServices : IFrameUi, IDisposable
    {
        private IFrame _Frame;
        private Core.Log.ILogger _Log;
        /// <summary>
        /// Key: the Guid that EndOpenDtmUi hands to the caller; value: the frame's InvokeId for
        /// that UI.
        /// </summary>
        private Dictionary<Guid, InvokeId> _DtmUiMap;
        /// <summary>
        /// Key: the ProgressId that ShowProgress returns; EndShowProgress disposes the entry's
        /// helper and removes the entry.
        /// </summary>
        private Dictionary<Guid, ProgressHelper> _ProgressMap;


        public FdiFrameUiServices(IFrame frame, Core.Log.ILogger log)
        {
            _Frame = frame;
            _Log = log;
            _DtmUiMap = new Dictionary<Guid, InvokeId>();
            _ProgressMap = new Dictionary<Guid, ProgressHelper>();
        }

        public event ShowMethodDelegate ShowMethod;
        public event ShowPopupDelegate ShowPopup;

        #region OpenDtm

        public IAsyncResult BeginOpenDtmUi(bool isModelUi, Guid functionId, AsyncCallback asyncCallback, object asyncState)
        {
            return _Frame?.FrameUi?.BeginOpenDtmUi(functionId, asyncCallback, asyncState);

        }



        public Guid EndOpenDtmUi(IAsyncResult asyncResult)
        {
            InvokeId invokeId = _Frame?.FrameUi?.EndOpenDtmUi(asyncResult);
            // A new Guid is created for each opened UI, and it is the handle the caller later
            // passes to BeginCloseDtmUi.
            Guid key = Guid.NewGuid();
            AddInvokeId(key, invokeId);
            return key;

        }

        #endregion

        #region CloseDtm

        public IAsyncResult BeginCloseDtmUi(Guid invokeId, AsyncCallback asyncCallback, object asyncState)
        {
            // An unknown Guid gives a null InvokeId, which is passed to the frame unchanged.
            var value = TryGetInvokeId(invokeId);
            return _Frame?.FrameUi?.BeginCloseDtmUi(value, asyncCallback, asyncState);
        }

        public void EndCloseDtmUi(IAsyncResult asyncResult)
        {
             _Frame.FrameUi.EndCloseDtmUi(asyncResult);
        }
        #endregion

        /// <summary>
        /// Launches the Method
        /// </summary>
        public void LaunchMethod(string methodName)
        {
            // Raises ShowMethod synchronously on the calling thread with the name unchanged.
            ShowMethod.Invoke(methodName);
        }

        /// <summary>
        /// Launch Pupup window
        /// </summary>
        public void LaunchPopup(string popupName)
        {
           ShowPopup.Invoke(popupName);
        }

        public void NotifyAuditTrailEvents(DpiList<AuditTrailNotification> auditTrailNotifications, 
            string additionalDescription, bool isOnlineNotification)
        {
            // Converts the service's list of notices to the FDI audit trail type before the frame
            // is notified.
            FdiList<Fdi.Frame.AuditTrail.AuditTrailNotification> fdiAuditTrailNotifications = 
                auditTrailNotifications.ToFdiAuditTrailNotifications();
            _Frame?.AuditTrail?.Notify(fdiAuditTrailNotifications, additionalDescription, isOnlineNotification);
        }

        /// <summary>
        /// Each ShowMessageBox overload converts the service's button, image and default-result
        /// enums to System.Windows types, and converts the WPF result back with
        /// ToDpiMessageBoxResult.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            System.Windows.MessageBoxResult msgResult = _Frame.FrameUi.ShowMessageBox(messageBoxText);
            return msgResult.ToDpiMessageBoxResult();
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            System.Windows.MessageBoxResult msgResult = _Frame.FrameUi.ShowMessageBox(messageBoxText, caption);
            return msgResult.ToDpiMessageBoxResult();
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button)
        {
            System.Windows.MessageBoxButton messageButton = button.ToWindowButton();
            System.Windows.MessageBoxResult msgResult = _Frame.FrameUi.ShowMessageBox(messageBoxText, caption, messageButton);
            return msgResult.ToDpiMessageBoxResult();
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button, MessageType messageType)
        {
            System.Windows.MessageBoxButton messageButton = button.ToWindowButton();
            System.Windows.MessageBoxImage messageImage = messageType.ToWindowMessageType();
            System.Windows.MessageBoxResult msgResult = _Frame.FrameUi.ShowMessageBox(messageBoxText, caption, messageButton, messageImage);
            return msgResult.ToDpiMessageBoxResult();
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button, MessageType messageType,
            MessageBoxResult defaultResult)
        {
            System.Windows.MessageBoxButton messageButton = button.ToWindowButton();
            System.Windows.MessageBoxImage messageImage = messageType.ToWindowMessageType();
            System.Windows.MessageBoxResult msgDefaultResult = defaultResult.ToWindowDefaultResult();

            System.Windows.MessageBoxResult msgResult =
                _Frame.FrameUi.ShowMessageBox(messageBoxText, caption, messageButton, messageImage, msgDefaultResult);
            return msgResult.ToDpiMessageBoxResult();
        }

        #region ProgressUi

        public Guid ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            // A new helper is made for each call; its ProgressId becomes both the map key and the
            // Guid returned to the caller.
            ProgressHelper progressHelper = new ProgressHelper(_Frame, _Log, cancelCallback);
            Guid result = progressHelper.ShowProgress(message);
            AddProgressId(result, progressHelper);
            return result;
        }

        public void UpdateProgress(ralnoDex.DataTypes.ProgressInfo dpiProgressInfo)
        {
            Fdi.ProgressInfo fdiProgressInfo = dpiProgressInfo.ToFdiProgressInfo();
            // Looks up the helper by the TransactionId in the progress info, which has to be the
            // Guid that ShowProgress returned.
            var progressHelper = TryGetProgressHelper(dpiProgressInfo.TransactionId);
            progressHelper.UpdateProgress(fdiProgressInfo);
        }

        public void EndShowProgress(ralnoDex.DataTypes.ProgressInfo dpiProgressInfo)
        {
            Fdi.ProgressInfo fdiProgressInfo = dpiProgressInfo.ToFdiProgressInfo();
            var progressHelper = TryGetProgressHelper(dpiProgressInfo.TransactionId);
            progressHelper.EndProgress(fdiProgressInfo);
            // Removing the entry also disposes the helper, so the same id is not found after
            // EndShowProgress.
            RemoveProgressId(dpiProgressInfo.TransactionId);
        }
        #endregion

        private void AddProgressId(Guid key, ProgressHelper value)
        {
            bool isAdd = false;
            lock (_ProgressMap)
            {
                // Dictionary.Add throws on a duplicate key; each key here comes from Guid.NewGuid.
                _ProgressMap.Add(key, value);
            }
        }

        private void RemoveProgressId(Guid key)
        {
            bool isAdd = false;
            lock (_ProgressMap)
            {
                if (_ProgressMap.ContainsKey(key))
                {
                    _ProgressMap[key].Dispose();
                    _ProgressMap.Remove(key);
                }
            }
        }

        private ProgressHelper TryGetProgressHelper(Guid key)
        {
            ProgressHelper target = null;
            lock (_ProgressMap)
            {
                if (_ProgressMap.ContainsKey(key))
                {
                    target = _ProgressMap[key];
                }
            }
            return target;
        }

        private void AddInvokeId(Guid key, InvokeId value)
        {
            bool isAdd = false;
            lock (_DtmUiMap)
            {
                _DtmUiMap.Add(key, value);
            }
        }

        private void RemoveInvokeId(Guid key)
        {
            bool isAdd = false;
            lock (_DtmUiMap)
            {
                if (_DtmUiMap.ContainsKey(key))
                {
                    _DtmUiMap.Remove(key);
                }
            }
          
        }

        private InvokeId TryGetInvokeId(Guid key)
        {
            InvokeId target = null;
            lock (_DtmUiMap)
            {
                if (_DtmUiMap.ContainsKey(key))
                {
                    target = _DtmUiMap[key];
                }
            }
            return target;
        }

        public void Dispose()
        {
            Dipose(true);
        }

        /// <summary>
        /// Clears both maps and drops the frame, without calling Dispose on any ProgressHelper
        /// still in the progress map.
        /// </summary>
        private void Dipose(bool isDisposable)
        {
            if (isDisposable)
            {
                _DtmUiMap?.Clear();
                _DtmUiMap = null;
                _ProgressMap?.Clear();
                _ProgressMap = null;
                _Frame = null;
            }
        }
    }

    

}
