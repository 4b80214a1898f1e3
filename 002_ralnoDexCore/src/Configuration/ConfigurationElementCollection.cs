/*
 * Holds configuration elements in insertion order and also indexes them by Name, which
 * KeyedCollection uses as the lookup key. ToArray returns them as ConfigurationElement entries,
 * and disposal disposes every element before emptying the collection.
 */
using System;

using System.Collections.ObjectModel;
namespace ralnoDex.Core.Configuration
{
    [Serializable]
    public class ConfigurationElementCollection :KeyedCollection<string,IConfigurationElement> , IDisposable
    {
        public ConfigurationElementCollection() 
        {}

        protected override string GetKeyForItem(IConfigurationElement item)
        {
            // A null item gets the empty string as its key rather than failing.
            if (item == null) return string.Empty;
            return item.Name;
        }

        public ConfigurationElement[] ToArray()
        {
            ConfigurationElement[] configElements = new ConfigurationElement[Count];
            for (int i = 0; i < Count; i++)
            {
                // Items that are not ConfigurationElement become null entries, so the array length
                // always equals Count.
                configElements[i] = Items[i] as ConfigurationElement;
            }
            return configElements;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected  void Dispose(bool disposing)
        {
            if(disposing)
            {
                System.Collections.IEnumerator iter= GetEnumerator();
                if(iter != null)
                {
                    while(iter.MoveNext())
                    {
                        IConfigurationElement config = iter.Current as IConfigurationElement;
                        if(config != null)
                        {
                            config.Dispose();
                            config = null;
                        }
                    }
                }
                // ClearItems also empties KeyedCollection's name lookup.
                ClearItems();
            }
        }        
    }
}
