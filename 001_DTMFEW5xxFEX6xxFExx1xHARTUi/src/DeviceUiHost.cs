/*
 * Loads the device UI on the host's dispatcher and hands the result to the DTM host.
 * BeginLoadDeviceUI queues LoadDeviceUI on the dispatcher and returns the Task of a
 * TaskCompletionSource as its IAsyncResult. LoadDeviceUI builds the about view, the status bar
 * view model and the apply and revert commands, and assigns them to the host. The task is then
 * completed with success or the exception, and the callback runs. EndLoadDeviceUI rethrows a load
 * failure, and Dispose releases the four objects kept in fields.
 */
using System;
using System.Threading.Tasks;
using DTMFEW5xxFEX6xxFExx1xHART.Ui.View;
using DTMFEW5xxFEX6xxFExx1xHART.Ui.ViewModel;
using DTMFEW5xxFEX6xxFExx1xHART.Ui.ViewModel.Commands;
using uDTM.Common;
using uFdiDtm.DeviceUI.ViewModel;

namespace DTMFEW5xxFEX6xxFExx1xHART.Ui
{
    /// <summary>
    /// Entry of the device UI. The DTM framework calls BeginLoadDeviceUI with its host view model; the views and
    /// commands are created on the UI dispatcher and handed to the host, then EndLoadDeviceUI reports the outcome.
    /// </summary>
    public class DeviceUiHost : IDisposable
    {
        /// <summary>
        /// Set only by LoadDeviceUI on the dispatcher thread; they stay null until it has run,
        /// which the null checks in Dispose allow for.
        /// </summary>
        AboutView _AboutView;
        FdtStatusBarViewModel _StatusBar;
        ApplyCommand _ApplyCommand;
        RevertCommand _RevertCommand;

        public IAsyncResult BeginLoadDeviceUI(DeviceUiHostViewModel host, AsyncCallback callback, object state)
        {
            // The state given to the TaskCompletionSource becomes Task.AsyncState, so the returned
            // Task reports the caller's state as an IAsyncResult must.
            var loading = new TaskCompletionSource<object>(state);
            // The work is queued, not run inline, so BeginLoadDeviceUI returns before any view
            // exists, and the views are created on the host's dispatcher thread.
            host.Dispatcher.BeginInvoke((InvokeDelegate)(() =>
            {
                try
                {
                    LoadDeviceUI(host);
                    loading.SetResult(null);
                }
                catch (Exception ex)
                {
                    host.Log.Exception("DeviceUiHost::BeginLoadDeviceUI: loading the device UI failed", ex);
                    // The exception is stored in the task instead of escaping into the dispatcher;
                    // EndLoadDeviceUI rethrows it to the caller.
                    loading.SetException(ex);
                }
                // Runs after the task is completed on both paths, so a callback that calls
                // EndLoadDeviceUI gets the outcome at once.
                callback?.Invoke(loading.Task);
            }));
            return loading.Task;
        }

        /// <summary>Rethrows what made the load fail.</summary>
        public void EndLoadDeviceUI(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).GetAwaiter().GetResult();
        }

        void LoadDeviceUI(DeviceUiHostViewModel host)
        {
            host.Log.Info("DeviceUiHost (+) BeginLoadDeviceUI");
            _AboutView = new AboutView(host.Log, host.DtmInfo, host.UIConnector);
            // Takes the about view's string resources, so the about view must be created first.
            _StatusBar = new FdtStatusBarViewModel(host.DtmInfo, _AboutView.StringResources, host.Dispatcher, host.EditContextManager);
            _ApplyCommand = new ApplyCommand(host.Dispatcher, host.EditContextManager, host.Log);
            _RevertCommand = new RevertCommand(host.Dispatcher, host.EditContextManager, host.Log);

            // These host assignments run only after all four objects are built; an exception in
            // any constructor skips them and goes to the catch in BeginLoadDeviceUI.
            host.View = _AboutView;
            host.StatusBar = new FdtStatusBarView { DataContext = _StatusBar };
            host.ApplyCommand = _ApplyCommand;
            host.RevertCommand = _RevertCommand;
            host.Log.Info("DeviceUiHost (-) BeginLoadDeviceUI");
        }

        /// <summary>
        /// Each field may still be null if loading never ran or failed part way.
        /// </summary>
        public void Dispose()
        {
            _ApplyCommand?.Dispose();
            _RevertCommand?.Dispose();
            _StatusBar?.Dispose();
            _AboutView?.Dispose();
        }
    }
}
