// Stands in for the DTM framework's edit contexts (uFdiDtm.DeviceUI.Model.EditContext, EditContextManager): a device
// UI's commit and revert, and the manager that names the active one. This project makes no edits through a context, so
// the stand-in holds none.
using System;
using System.Threading.Tasks;
using uFdiDtm.DeviceUI.ViewModel;

namespace uFdiDtm.DeviceUI.Model
{
    public delegate void ActiveEditContextChangedHandler(EditContext oldContext, EditContext newContext);

    public class EditContextManager
    {
        EditContext _ActiveEditContext;

        public event ActiveEditContextChangedHandler ActiveEditContextChanged;

        public EditContext ActiveEditContext
        {
            get { return _ActiveEditContext; }
            set
            {
                EditContext old = _ActiveEditContext;
                _ActiveEditContext = value;
                ActiveEditContextChanged?.Invoke(old, value);
            }
        }
    }

    public class EditContext
    {
        public EditContext(DeviceUiHostViewModel deviceUiHostViewModel)
        {
            DeviceUiHostViewModel = deviceUiHostViewModel;
        }

        public DeviceUiHostViewModel DeviceUiHostViewModel { get; }

        /// <summary>Raised when a commit or revert has run.</summary>
        public event Action Changed;

        /// <summary>False: no edit is made through this stand-in.</summary>
        public bool HasChanges
        {
            get { return false; }
        }

        public IAsyncResult BeginCommit(AsyncCallback callback, object state)
        {
            return Run(callback, state);
        }

        public void EndCommit(IAsyncResult asyncResult)
        {
            End(asyncResult);
        }

        public IAsyncResult BeginRevert(AsyncCallback callback, object state)
        {
            return Run(callback, state);
        }

        public void EndRevert(IAsyncResult asyncResult)
        {
            End(asyncResult);
        }

        /// <summary>Raises Changed on a worker thread, then calls back with the finished task as result.</summary>
        IAsyncResult Run(AsyncCallback callback, object state)
        {
            Task task = Task.Factory.StartNew(s => Changed?.Invoke(), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        static void End(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).GetAwaiter().GetResult();
        }
    }
}
