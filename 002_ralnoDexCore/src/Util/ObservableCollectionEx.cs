namespace ralnoDex.Core.Util
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows.Threading;

    /// <summary>
    /// Provides observable collection with dispatcher support
    /// </summary>
    /// <typeparam name="T">Type of observable collection item</typeparam>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        #region Events
        /// <summary>
        /// Hides the base event so the handlers can be invoked one at a time on their own
        /// dispatcher below.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        #region protected methods

        /// <summary>
        /// Method which check the current thread has access to Disptcher thread
        /// This is used to avoid the CrossTread exception to the ObservableCollection
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Be nice - use BlockReentrancy like MSDN said
            using (BlockReentrancy())
            {
                var eventHandler = CollectionChanged;
                if (eventHandler == null)
                {
                    return;
                }

                // Each subscriber is invoked separately so each can run on its own thread.
                var delegates = eventHandler.GetInvocationList();
                // Walk thru invocation list
                foreach (NotifyCollectionChangedEventHandler handler in delegates)
                {
                    // Handlers whose target is not a dispatcher object, or is a static method, are
                    // called on the current thread.
                    var dispatcherObject = handler.Target as DispatcherObject;
                    // If the subscriber is a DispatcherObject and different thread
                    if (dispatcherObject != null && dispatcherObject.CheckAccess() == false)
                    {
                        // Invoke handler in the target dispatcher's thread
                        dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, e);
                    }
                    else
                    {
                        // Execute handler as is
                        handler(this, e);
                    }
                }
            }
        }
        #endregion
    }
}
