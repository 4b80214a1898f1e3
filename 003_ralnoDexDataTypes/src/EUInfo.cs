using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// An engineering unit: its unit code and its display name.
    /// </summary>
    [Serializable]
    public class EUInfo
    {
        public EUInfo(int unitId, LocalizedText displayName)
        {
            UnitId = unitId;
            DisplayName = displayName;
        }

        public int UnitId { get; set; }

        public LocalizedText DisplayName { get; set; }
    }
}
