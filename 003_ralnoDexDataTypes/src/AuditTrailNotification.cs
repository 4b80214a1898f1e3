using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Base of the entries sent to the frame's audit trail.
    /// </summary>
    [Serializable]
    public class AuditTrailNotification
    {
    }

    /// <summary>
    /// A parameter's name and its value as text, before or after a change.
    /// </summary>
    [Serializable]
    public class ParameterDescriptor
    {
        public string Name { get; set; }

        public string Descriptor { get; set; }
    }

    [Serializable]
    public class ParameterChangeNotification : AuditTrailNotification
    {
        public ParameterDescriptor BeforeChange { get; set; }

        public ParameterDescriptor AfterChange { get; set; }
    }

    [Serializable]
    public class FunctionNotication : AuditTrailNotification
    {
        public string Descriptor { get; set; }
    }

    [Serializable]
    public class GeneralNotification : AuditTrailNotification
    {
        public string Descriptor { get; set; }
    }
}
