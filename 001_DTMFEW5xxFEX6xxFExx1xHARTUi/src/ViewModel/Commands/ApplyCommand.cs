/*
 * Implements a WPF command that commits the pending edits of whichever edit context the
 * EditContextManager reports as active. The constructor subscribes to the manager's active-context
 * switches. Each switch moves the Changed subscription from the old context to the new one, and
 * both kinds of event re-raise CanExecuteChanged on the dispatcher thread so bound controls
 * re-query CanExecute. Execute starts an asynchronous commit and shows the host's progress view
 * until the completion callback or a synchronous failure hides it again. Dispose detaches both
 * subscriptions.
 */
using uDTM.Common;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using uDTMBase.Common;
using uFdiDtm.DeviceUI.Model;

namespace DTMFEW5xxFEX6xxFExx1xHART.Ui.ViewModel.Commands
{
    class ApplyCommand : ICommand, IDisposable
    {
        #region Fields
        /// <summary>
        /// Subscribed to in the constructor, so it must not be null there; Dispose unsubscribes and
        /// clears it.
        /// </summary>
        EditContextManager editContextManager;
        /// <summary>
        /// CanExecuteChanged is raised on this dispatcher with Invoke, so a caller on a background
        /// thread waits until the UI-thread handlers have run.
        /// </summary>
        Dispatcher dispatcher;
        /// <summary>
        /// Null until the manager reports an active context. CanExecute and Execute both read it,
        /// and it is the only context whose Changed event this command listens to.
        /// </summary>
        private EditContext _activeEditContext;
        ILogger _Log;
        #endregion

        #region Constructor
        /// <summary>
        /// Apply Command constructor
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        /// <param name="editContextManager">EditContextManger</param>
        /// <param name="_Log">Log</param>
        public ApplyCommand(Dispatcher dispatcher, EditContextManager editContextManager, ILogger _Log)
        {
            this.editContextManager = editContextManager;
            this.editContextManager.ActiveEditContextChanged += ActiveEditContextChanged;
            this.dispatcher = dispatcher;
            this._Log = _Log;
        }
        #endregion

        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            _Log.Info("ApplyCommand (+) ActiveEditContextChanged");
            // Detaching from the old context first keeps edits in a context that is no longer
            // active from toggling this command.
            if (oldContext != null)
            {
                oldContext.Changed -= EditContextChanged;
            }

            if (newContext != null)
            {
                newContext.Changed += EditContextChanged;
            }
            _activeEditContext = newContext;
            // Raised after the field is replaced, so handlers that call CanExecute see the new
            // context.
            RaiseCanExecuteChanged();
            _Log.Info("ApplyCommand (+) CanExecute");
        }


        public bool CanExecute(object parameter)
        {
            // False without an active context; otherwise it follows HasChanges, which is
            // re-checked each time the context raises Changed.
            return _activeEditContext != null && _activeEditContext.HasChanges;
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
            // Skips the dispatcher round trip when no handler exists. The inner check repeats the
            // test because handlers may detach before the delegate runs on the UI thread.
            if (CanExecuteChanged != null)
            {
                dispatcher.Invoke((InvokeDelegate)(() =>
                {
                    if (CanExecuteChanged != null)
                    {
                        CanExecuteChanged(this, new EventArgs());
                    }
                }));
            }
        }

        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            _Log.Info("ApplyCommand (+) Execute");
            if (_activeEditContext == null)
            {
                _Log.Error("ApplyCommand::Execute:not able to load editContext manager.EditContextManager is null");
                return;
            }
            // The progress view is shown before the commit starts. The callback's finally hides it
            // after EndCommit, and the catch below hides it if BeginCommit throws at once.
            this._activeEditContext.DeviceUiHostViewModel.IsShowProgressView = true;
            EditContext commitContext = _activeEditContext;
            try
            {
                commitContext.BeginCommit(delegate (System.IAsyncResult asyncResult)
                {
                    try
                    {
                        // Runs when the commit completes, possibly after Execute has returned. It
                        // uses the context that was active when the commit started.
                        commitContext.EndCommit(asyncResult);
                            
                    }
                    catch (Exception ex)
                    {
                        _Log.Exception("ApplyCommand::Execute:not able to load editContext manager.EditContextManager is null {ex.Message}", ex);
                    }
                    finally
                    {
                        commitContext.DeviceUiHostViewModel.IsShowProgressView = false;                        
                    }
                }, null);
            }
            catch (Exception e)
            {
                _Log.Error(string.Format("ApplyCommand::Execute:EditContext's BeginCommit is failed \n {0}", e.ToString()));
                commitContext.DeviceUiHostViewModel.IsShowProgressView = false;
            }
            _Log.Info("ApplyCommand (-)  Execute");
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only event unsubscriptions happen here, each guarded by a null check that also clears
        /// its field, so a second Dispose finds nothing left to detach.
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
    }
}
