using System;
using System.Collections.ObjectModel;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// Mediator Collection 
    /// </summary>
    public class MediatorCollection : KeyedCollection<string, IWidgetMediator>, IDisposable
    {
        /// <summary>
        /// Gets the key for item from mediator collection
        /// </summary>
        /// <param name="item"></param>
        /// <returns>item name</returns>
        protected override string GetKeyForItem(IWidgetMediator item)
        {
            // Mediators are keyed by Name. Adding a second mediator with the same name throws, and
            // a null item cannot be added because its Name is read here.
            return item.Name;
        }

        /// <summary>
        /// Disposing the mediator collection objects
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing the mediator collection objects
        /// </summary>
        /// <param name="disposable"></param>
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                //Clear all mediators
                var enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IWidgetMediator mediator = enumerator.Current;
                    if (null != mediator)
                    {
                        mediator.Dispose();
                        mediator = null;
                    }
                }
                this.Clear();
            }
        }
    }
}
