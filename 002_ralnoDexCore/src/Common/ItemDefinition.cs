/*
 * Configuration element with no attributes of its own beyond its base.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class ItemDefinition : ConfigurationElement
    {
        public ItemDefinition()
        {

        }
    }
}
