using System;
using System.Collections.ObjectModel;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// Holds widget controllers keyed by Name, so two controllers with the same name cannot both be
    /// added. Dispose disposes the controllers it holds.
    /// </summary>
    public class WidgetCollection : System.Collections.ObjectModel.KeyedCollection<string, IWidgetController>, System.IDisposable
    {
        /// <summary>
        /// Gets the key for widget
        /// </summary>
        /// <param name="item"></param>
        /// <returns>Widget name</returns>
        protected override string GetKeyForItem(IWidgetController item)
        {
          return item.Name;
        }

        /// <summary>
        /// Dispose the widget collection
        /// </summary>
        public void Dispose()
        {
          Dispose(true);
          GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose widget collection object
        /// </summary>
        /// <param name="disposable"></param>
        private void Dispose(bool disposable)
        {
          if (disposable)
          {
            //Clear all controllers
            var enumerator = this.GetEnumerator();
            // Each controller is disposed in collection order before the items are cleared.
            while (enumerator.MoveNext())
            {
              IWidgetController controller = enumerator.Current;
              if (null != controller)
              {
                controller.Dispose();
                controller = null;
              }
            }
            this.Items.Clear();
          }
        }
      }
}
