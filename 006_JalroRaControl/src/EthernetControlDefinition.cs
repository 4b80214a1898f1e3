using System;
using ralnoDex.Core.Common;

namespace JalroRa.Control
{
    /// <summary>
    /// Definition of the Ethernet settings control. Its TypeOf is the key of the control's DataTemplate.
    /// </summary>
    [Serializable]
    public class EthernetControlDefinition : ControlDefinition
    {
    }
}
