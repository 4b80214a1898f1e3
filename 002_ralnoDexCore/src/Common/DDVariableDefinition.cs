/*
 * Adds nothing to VariableDefinition, so it keeps all of its defaults and fallbacks under a
 * separate type.
 */
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    public class DDVariableDefinition : VariableDefinition
    {
    }
}
