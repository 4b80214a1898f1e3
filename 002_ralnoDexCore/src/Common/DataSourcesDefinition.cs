/*
 * Adds no members to ConfigurationElement; only its type distinguishes it from other elements.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class DataSourcesDefinition : ConfigurationElement
    {
    }
}
