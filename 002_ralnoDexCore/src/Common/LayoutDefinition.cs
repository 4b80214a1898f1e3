using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{   
    /// <summary>
    /// LayoutDefinition is a container of ControlDefinition.
    /// </summary>
    /// 
    [Serializable]
    public class LayoutDefinition : ContainerDefinition
    {
        /// <summary>
        /// Adds no members; it keeps every ContainerDefinition default, including the name
        /// "Layout".
        /// </summary>
        public LayoutDefinition()
        { 
           
        }
    }
}
