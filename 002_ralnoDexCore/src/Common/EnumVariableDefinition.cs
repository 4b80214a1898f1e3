using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// EnumVariableDefinition specializes the generic variable 
    /// defintion to contain enum specific field information. 
    /// </summary>
    [Serializable]
    public class EnumVariableDefinition : VariableDefinition
    {
    }

    /// <summary>
    /// Derives directly from VariableDefinition, not EnumVariableDefinition, so type checks for
    /// EnumVariableDefinition do not match it.
    /// </summary>
    [Serializable]
    public class ConditionalEnumVariableDefinition : VariableDefinition
    {   
         
    }

    /// <summary>
    /// Also derives directly from VariableDefinition, so it is outside the EnumVariableDefinition
    /// branch.
    /// </summary>
    [Serializable]
    public class SpecialEnumVariableDefinition : VariableDefinition
    { 
         
    }

    /// <summary>
    /// UnitVariableDefinition specializes the generic variable defintion 
    /// to contain Unit specific field information. 
    /// </summary>
    [Serializable]
    public class UnitVariableDefinition : EnumVariableDefinition
    {           
    }

    /// <summary>
    /// SpecialUnitVariableDefinition specializes the generic variable defintion 
    /// to contain SpecialUnit specific field information. 
    /// </summary>
    [Serializable]
    public class SpecialUnitVariableDefinition : UnitVariableDefinition
    {
    }

    /// <summary>
    /// FixedUnitVariableDefinition specializes the generic variable defintion 
    /// to contain Unit specific field information. 
    /// </summary>
    [Serializable]
    public class FixedUnitVariableDefinition : VariableDefinition
    {

        /// <summary>
        /// Repeats the base default; VariableDefinition already sets Source to "Application".
        /// </summary>
        public FixedUnitVariableDefinition()
        {
            this.Source = "Application";
        }

    }
}
