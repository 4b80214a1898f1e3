/*
 * Enum variable definition subtype whose constructor sets TypeOf to "PVUnitVariable", the only
 * thing that distinguishes it from its base.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class PVUnitVariableDefinition : EnumVariableDefinition
    {
        public PVUnitVariableDefinition()
        {
            this.TypeOf = "PVUnitVariable";
        }
    }
}
