using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// A node of the host's device model, read online from the device or from the offline set.
    /// </summary>
    [Serializable]
    public class DpiNodeSpecifier
    {
        public DpiNodeSpecifier(string nodePath, bool useOnline)
        {
            NodePath = nodePath;
            UseOnline = useOnline;
        }

        public string NodePath { get; set; }

        public bool UseOnline { get; set; }
    }
}
