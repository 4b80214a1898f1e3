/*
 * Configuration element types for tasks, up/down groups, expressions, conditions and enum groups.
 * Most carry only string attributes tagged with ConfigXMLField. ExpressionDefinition is the base
 * of ComparisonExpressionDefinition, which EnumEqualExprDefinition extends, and also of
 * AndExprDefinition and OrExprDefinition, which add no fields of their own. None of these types
 * holds evaluation logic.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class TaskDefinition : ConfigurationElement
    {
        public TaskDefinition()
        {
        }

        /// <summary>
        /// Priority is an int, unlike most attributes in this file, which are strings.
        /// </summary>
        [ConfigXMLField("priority")]
        public int Priority { get; set; }
    }


    [Serializable]
    public class UpDownGroupDefinition : ConfigurationElement
    {
        public UpDownGroupDefinition()
        {

        }
    }

    [Serializable]
    public class ExpressionDefinition : ConfigurationElement
    {
        public ExpressionDefinition()
        {

        }
    }

    /// <summary>
    /// PreCondition is typed as object rather than string, so readers must cast it. VarName and
    /// DependsOn are inherited unchanged by EnumEqualExprDefinition.
    /// </summary>
    [Serializable]
    public class ComparisonExpressionDefinition : ExpressionDefinition
    {
        [ConfigXMLField("preCondition")]
        public object PreCondition { get; set; }

        [ConfigXMLField("varName")]
        public string VarName { get; set; }

        [ConfigXMLField("dependsOn")]
        public string DependsOn { get; set; }
    }

    [Serializable]
    public class EnumEqualExprDefinition : ComparisonExpressionDefinition
    {
        public EnumEqualExprDefinition()
        { }
    }
    [Serializable]
    public class AndExprDefinition : ExpressionDefinition
    {
        public AndExprDefinition()
        {
        }
    }

    [Serializable]
    public class OrExprDefinition : ExpressionDefinition
    {
        public OrExprDefinition()
        {
        }
    }

    [Serializable]
    public class ConditionDefinition : ConfigurationElement
    {
        [ConfigXMLField("variableName")]
        public string variableName { get; set; }

        [ConfigXMLField("includeIf")]
        public string IncludeIf { get; set; }

        public ConditionDefinition()
        {

        }
    }

    [Serializable]
    public class EnumGroupsDefinition : ConfigurationElement
    {
        public EnumGroupsDefinition()
        {
        }
    }

    [Serializable]
    public class EnumGroupDefinition : ConfigurationElement
    {
        [ConfigXMLField("condition")]
        public string Condition { get; set; }
    }
}
