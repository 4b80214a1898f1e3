using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{   
    /// <summary>
    /// ContainerDefinition is a container of ControlDefinition.
    /// </summary>
    /// 
    [Serializable]
    public class ContainerDefinition : ControlDefinition
    {
      
        /// <summary>
        /// Adds no members; all control defaults come from the ControlDefinition constructor.
        /// </summary>
        public ContainerDefinition()
        {

           
        }

    }
}
