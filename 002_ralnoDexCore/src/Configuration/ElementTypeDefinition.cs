/*
 * A configuration element that also carries the Type resolved from its type name.
 */
using System;

namespace ralnoDex.Core.Configuration
{
    [Serializable]
    public class ElementTypeDefinition : ConfigurationElement
    {
        public ElementTypeDefinition():base()
        {}

        public Type TargetType { get; set; }
    }
}
