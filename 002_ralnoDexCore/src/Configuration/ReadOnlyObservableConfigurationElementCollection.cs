/*
 * Wraps configuration elements in a read-only observable view. ToReadOnlyCollection copies the
 * source's items into a fresh ObservableCollection, so the view is a snapshot. Later changes to
 * the source do not show up in it, and a null source gives an empty view.
 */
using System;
using System.Collections.ObjectModel;

namespace ralnoDex.Core.Configuration
{
    public class ReadOnlyObservableConfigurationElementCollection:ReadOnlyObservableCollection<IConfigurationElement>, IDisposable
    {
        public ReadOnlyObservableConfigurationElementCollection(ObservableCollection<IConfigurationElement> collection):base(collection)
        {}

        public static ReadOnlyObservableConfigurationElementCollection ToReadOnlyCollection(ConfigurationElementCollection collection)
        {
            ObservableCollection<IConfigurationElement> observableCollection = new ObservableCollection<IConfigurationElement>();
            if (collection != null)
            {
                foreach (IConfigurationElement item in collection)
                {
                    observableCollection.Add(item);
                }
            }
            return new ReadOnlyObservableConfigurationElementCollection(observableCollection);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The elements are the same objects held in the source collection, so disposing the view
        /// disposes them there too. Items.Clear then empties the inner observable list, which the
        /// read-only wrapper cannot do through its own interface.
        /// </summary>
        private void Dispose(bool disposable)
        {
            if(disposable)
            {
                System.Collections.IEnumerator iter= GetEnumerator();
                if (iter != null)
                {
                    while (iter.MoveNext())
                    {
                        IConfigurationElement config = iter.Current as IConfigurationElement;
                        if (config != null)
                        {
                            config.Dispose();
                            config = null;
                        }
                    }
                }
                if (Items != null)
                {
                    Items.Clear();
                }
            }
        }
    }
}
