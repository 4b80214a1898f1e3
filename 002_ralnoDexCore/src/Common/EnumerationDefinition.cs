using System;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Util;


namespace ralnoDex.Core.Common
{
    /// <summary>
    /// EnumerationDefinition describes a fieldbus enum and properties 
    /// for mapping UI information to fieldbus-runtime information
    /// </summary>
    [Serializable]
    public class EnumerationDefinition : ConfigurationElement
    {

        /// <summary>
        /// Compares the string forms, so an item with value "3" matches the integer 3. A null value
        /// gives null, and when values repeat the first item wins.
        /// </summary>
        public virtual EnumItemDefinition GetItemMatchingValue(object value)
        {

            if (value == null)
                return null;
            foreach (EnumItemDefinition item in Children)
            {
                if (item.Value.ToString() == value.ToString())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// /Created this method to convert from a conditional enum to a normal enum
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetItemValue(string name)
        {
            // Gives -1 for a null or empty name and for a name with no matching item. Item values
            // must be numeric text, since Convert.ToInt32 throws on anything else.
            if (string.IsNullOrEmpty(name))
                return -1;

            foreach (EnumItemDefinition item in Children)
            {
                if (item.Name == name)
                {
                    return Convert.ToInt32(item.Value);
                }
            }

            return -1;
        }

        public Object GetItemValue(string name, string property)
        {
            Object itemValue = string.Empty;


            foreach (EnumItemDefinition item in Children)
            {
                if (item.Name == name)
                {
                    itemValue = item.GetType().GetProperty(property).GetValue(item, null);
                    break;
                }
            }

            return itemValue;
        }

        //this method is used in when Variable Definition enum has value as that specialenum name
        //used in collection view
        public EnumItemDefinition GetItemMatchingName(object value)
        {
            // The name match is exact and case-sensitive, and the first matching item is returned.
            Guard.ArgumentNotNull(value, "value");
            foreach (EnumItemDefinition item in Children)
            {
                if (item.Name == value.ToString())
                    return item;
            }
            return null;
        }

        string _rememberableItem;

        [ConfigXMLField("rememberableItem")]
        public string RememberableItem
        {
            get
            {
                  return _rememberableItem;
            }
            set
            {
                _rememberableItem = value;
            }
        }
    }

    [Serializable]
    public class ConditionalEnumerationDefinition : EnumerationDefinition
    {
        /// <summary>
        /// Overrides the base search, so a call through an EnumerationDefinition reference also
        /// lands here. Here the children are groups, and each group holds the items.
        /// </summary>
        public override EnumItemDefinition GetItemMatchingValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            foreach (EnumGroupDefinition group in this.Children)
            {
                foreach (EnumItemDefinition item in group.Children)
                {
                    if (item.Value.ToString() == value.ToString())
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }
}
