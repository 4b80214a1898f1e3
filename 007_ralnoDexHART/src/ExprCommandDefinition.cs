namespace ralnoDex.HART
{
    using ralnoDex.Core.Common;
    using ralnoDex.Core.Configuration;

    /// <summary>
    ///  Configuration Definition for ExprCommand.
    /// </summary>
    public class ExprCommandDefinition : ConfigurationElement
    {

    }
}
