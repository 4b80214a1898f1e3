/*
 * Enum variable definition subtype that adds no members and sets nothing in its constructor.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class PVLabelVariableDefinition : EnumVariableDefinition
    {
        public PVLabelVariableDefinition()
        {
        }
    }
}
