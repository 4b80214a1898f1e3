using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// RelationalVariableList groups all the variables that 
    /// must be read or written in order to get and display relevant information for the application.
    /// In aray if array indexes should have same indexes i.e they should relate.. are called as RelationalVariableCollection
    /// </summary>
    [Serializable]
    public class RelationalVariableCollectionDefinition : ConfigurationElement
    {
    }
}
