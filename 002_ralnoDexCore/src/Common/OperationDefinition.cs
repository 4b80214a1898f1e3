/*
 * Describes operations read from configuration, each with an optional includeIf condition string.
 * The popup and method subclasses add a widget attribute and set the inherited Type to a fixed
 * assembly-qualified type name in their constructors, so each kind names its own implementation
 * class without configuration having to supply it.
 */
using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class OperationDefinition : ConfigurationElement
    {
        [ConfigXMLField("includeIf")]
        public string IncludeIf
        { set; get; }        
    }

    [Serializable]
    public class PopUpOperationDefinition : OperationDefinition
    {
        public PopUpOperationDefinition()
        {
            Type = "ralnoDex.Core.UI.Operations.PopupOperation, ralnoDex.Core";
        }

        [ConfigXMLField("widget")]
        public string Widget
        { set; get; }        
    }

    [Serializable]
    public class MethodOperationDefinition : OperationDefinition
    {
        public MethodOperationDefinition()
        {
            Type = "ralnoDex.Core.UI.Operations.MethodOperation, ralnoDex.Core";
        }

        [ConfigXMLField("widget")]
        public string Widget
        { set; get; }         
    }
}
