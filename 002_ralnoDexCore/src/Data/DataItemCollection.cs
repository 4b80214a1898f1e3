using System.Collections.ObjectModel;

namespace ralnoDex.Core.Data
{
    /// <summary>
    /// Data items keyed by their Name.
    /// </summary>
    public class DataItemCollection : KeyedCollection<string, IDataItem>
    {
        protected override string GetKeyForItem(IDataItem item)
        {
            return item.Name;
        }
    }
}
