using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// FormatterDefinition is used to group the user configuration mapping to .NET StringFormatters.
    /// </summary>
    [Serializable]
    public class FormatterDefinition : ConfigurationElement
    {
    }
}
