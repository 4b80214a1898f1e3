/*
 * Implements a WPF command that discards edits through the active edit context's asynchronous
 * BeginRevert and EndRevert pair. Each active-context switch reported by the manager moves this
 * command's Changed subscription to the new context. Both that event and the switches re-raise
 * CanExecuteChanged synchronously on the dispatcher thread, so bound controls re-query CanExecute.
 * While a revert runs, the context's host view model shows its progress view. Dispose removes both
 * subscriptions.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using uDTM.Common;
using uDTMBase.Common;
using uFdiDtm.DeviceUI.Model;
using uFdiDtm.DeviceUI.ViewModel;

namespace DTMFEW5xxFEX6xxFExx1xHART.Ui.ViewModel.Commands
{
    /// <summary>
    /// Discards pending edits of the active edit context. It is enabled only while that context has
    /// changes. The EditContextManager is held in editContextManager and must not be null.
    /// </summary>
    class RevertCommand : ICommand,IDisposable
    {
        #region Fields
        /// <summary>
        /// Stays needed for as long as the constructor's subscription lasts. Dispose detaches from
        /// it and sets it to null, after which context switches no longer reach this command.
        /// </summary>
        private EditContextManager editContextManager;
        /// <summary>
        /// Used with Invoke, which blocks a background caller until the UI-thread handlers finish.
        /// </summary>
        private Dispatcher dispatcher;
        /// <summary>
        /// Tracks the context last reported by the manager, or null. It is the only context whose
        /// Changed event is hooked here.
        /// </summary>
        private EditContext _activeEditContext;
        ILogger _Log;
        #endregion


        #region Constructor
        /// <summary>
        /// Revert Command Constructor
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        /// <param name="editContextManager">EditContextManager</param>
        /// <param name="_Log">Log</param>
        public RevertCommand(Dispatcher dispatcher, EditContextManager editContextManager, ILogger _Log)
        {
            this.editContextManager = editContextManager;
            this.editContextManager.ActiveEditContextChanged += ActiveEditContextChanged;
            this.dispatcher = dispatcher;
            this._Log = _Log;
        }
        #endregion

        #region Methods
        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            _Log.Info("RevertCommand (+) ActiveEditContextChanged");
            // Unhooking the previous context first means edits in a context that is no longer
            // active cannot enable or disable this command.
            if (oldContext != null)
            {
                oldContext.Changed -= EditContextChanged;
            }

            if (newContext != null)
            {
                newContext.Changed += EditContextChanged;
            }
            _activeEditContext = newContext;
            // Raised after the field is replaced, so handlers that call CanExecute read the new
            // context's HasChanges.
            RaiseCanExecuteChanged();
            _Log.Info("RevertCommand (-) ActiveEditContextChanged");

        }

        /// <summary>
        /// A method which will trigger when data in Edit Context got changed
        /// </summary>
        private void EditContextChanged()
        {
            RaiseCanExecuteChanged();
        }


        private void RaiseCanExecuteChanged()
        {
            // The outer test avoids a dispatcher call when no handler exists. The inner test
            // covers handlers removed before the delegate runs on the UI thread.
            if (CanExecuteChanged != null)
            {
                dispatcher.Invoke((InvokeDelegate)(() =>
                {
                    if(CanExecuteChanged != null)
                    { 
                        CanExecuteChanged(this, new EventArgs());
                    }
                }));
            }
        }
        public bool CanExecute(object parameter)
        {
            // Example: the manager switches to a context whose HasChanges is false. This returns
            // false until that context raises Changed while it holds pending edits.
            return _activeEditContext != null && _activeEditContext.HasChanges;
        }

        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            _Log.Info("RevertCommand (+) Execute");
            // Without an active context there is nothing to revert, so the method logs and leaves
            // the progress view untouched.
            if (_activeEditContext  == null)
            {
                _Log.Error("RevertCommand::Execute:not able to load editContext manager.EditContextManager is null");
                return;
            }
            // Set before BeginRevert so the progress view stays up for the whole operation. The
            // callback's finally clears it after EndRevert, and the catch below clears it when
            // BeginRevert throws at once.
            this._activeEditContext.DeviceUiHostViewModel.IsShowProgressView = true;
            EditContext revertContext = _activeEditContext;
            try
            {
                revertContext.BeginRevert(delegate (System.IAsyncResult asyncResult)
                {
                    try
                    {
                        // Runs when the revert completes, possibly after Execute has returned. It
                        // uses the context on which the revert was started.
                        revertContext.EndRevert(asyncResult);
                    }
                    catch(Exception ex)
                    {
                        _Log.Exception("RevertCommand::Execute:not able to load editContext manager.EditContextManager is null {ex.Message}", ex);
                    }
                    finally
                    {
                        revertContext.DeviceUiHostViewModel.IsShowProgressView = false;                        
                    }
                }, null);
            }
            catch(Exception e)
            {
                _Log.Error(string.Format("RevertCommand::Execute:EditContext's BeginRevert is failed \n {0}", e.ToString()));
                revertContext.DeviceUiHostViewModel.IsShowProgressView = false;
            }
            _Log.Info("RevertCommand (-) Execute");
        }
        #endregion
        #region Dispose
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Each step is guarded by a null check and clears its field, so a second Dispose finds
        /// nothing to detach.
        /// </summary>
        private void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (editContextManager != null)
                {
                    this.editContextManager.ActiveEditContextChanged -= ActiveEditContextChanged;
                    editContextManager = null;
                }
                if (_activeEditContext != null)
                {
                    _activeEditContext.Changed -= EditContextChanged;
                    _activeEditContext = null;
                }
            }
        }
        #endregion
    }
}
