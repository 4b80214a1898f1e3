// Stands in for the DTM framework's edit contexts (uFdiDtm.DeviceUI.Model.EditContext, EditContextManager): pending
// parameter edits of a device UI, committed to the DTM's data set or reverted, and the manager that names the active one.
using System;
using System.Collections.Generic;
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
        readonly IDictionary<string, object> _DataSet;
        readonly Dictionary<string, object> _Pending = new Dictionary<string, object>();

        /// <param name="dataSet">The DTM's data set that a commit writes to.</param>
        public EditContext(DeviceUiHostViewModel deviceUiHostViewModel, IDictionary<string, object> dataSet)
        {
            DeviceUiHostViewModel = deviceUiHostViewModel;
            _DataSet = dataSet;
        }

        public DeviceUiHostViewModel DeviceUiHostViewModel { get; }

        /// <summary>Raised when an edit is made, committed or reverted.</summary>
        public event Action Changed;

        public bool HasChanges
        {
            get { lock (_Pending) return _Pending.Count > 0; }
        }

        public IAsyncResult BeginCommit(AsyncCallback callback, object state)
        {
            return Run(() =>
            {
                foreach (var edit in _Pending)
                {
                    _DataSet[edit.Key] = edit.Value;
                }
                _Pending.Clear();
            }, callback, state);
        }

        public void EndCommit(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).GetAwaiter().GetResult();
        }

        public IAsyncResult BeginRevert(AsyncCallback callback, object state)
        {
            return Run(() => _Pending.Clear(), callback, state);
        }

        public void EndRevert(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).GetAwaiter().GetResult();
        }

        /// <summary>Runs the work on a worker thread, then calls back with the finished task as result.</summary>
        IAsyncResult Run(Action work, AsyncCallback callback, object state)
        {
            Task task = Task.Factory.StartNew(s =>
            {
                lock (_Pending) work();
                Changed?.Invoke();
            }, state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }
    }
}
