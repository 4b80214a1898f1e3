/*
 * Holds widgets in a list. When the list is disposed, each non-null widget is deactivated, closed
 * and disposed in list order, and then the list is emptied, so disposing the collection ends every
 * widget's lifecycle.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ralnoDex.Core.UI
{
    public class UIWidgetCollection : List<IWidget>, System.IDisposable
    {
        /// <summary>
        /// Disposing the UIWidget Collection
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposing the UIWidget Collection
        /// </summary>
        /// <param name="disposable"></param>
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                using (var enumerator = this.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var widget = enumerator.Current;
                        if (null != widget)
                        {
                            // Deactivation comes before Close and Dispose for each widget. Null
                            // entries are skipped, but Clear still removes them.
                            widget.DeactivateWidget();
                            widget.Close();
                            widget.Dispose();
                            widget = null;
                        }
                    }
                    // A List enumerator throws if the list changes while it is being enumerated,
                    // so a widget must not remove itself from this collection while it is being
                    // closed or disposed.
                    this.Clear();
                }
            }
        }
    }
}
