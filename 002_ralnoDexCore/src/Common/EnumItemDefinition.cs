using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// EnumItemDefinition is used to describe the enum items that is part 
    /// of a fieldbus enum item and the mapping information 
    /// for mapping the fieldbus device information to the desired UI information.
    /// </summary>
    [Serializable]
    public class EnumItemDefinition : ConfigurationElement
    {
        /// <summary>
        /// Prefix and delimiter start empty rather than null; every other member has no default.
        /// </summary>
        public EnumItemDefinition()
        {
            this.PrefixLabel = String.Empty;
            this.Delimiter = String.Empty;
        }

        [ConfigXMLField("prefixLabel")]
        public String PrefixLabel
        { set; get; }

        [ConfigXMLField("includeIf")]
        public string IncludeIf
        { set; get; }

        string _Value;

        /// <summary>
        /// Kept as text; EnumerationDefinition lookups compare it as a string or convert it to an
        /// integer.
        /// </summary>
        [ConfigXMLField("value")]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        /// <summary>
        /// The capitalised attribute name matches the one ControlDefinition uses for its delimiter.
        /// </summary>
        [ConfigXMLField("Delimiter")]
        public String Delimiter
        { set; get; }

        string _specialEnumName;

        [ConfigXMLField("specialEnumName")]
        public string SpecialEnumName
        {
            get
            {
                 return _specialEnumName;
            }
            set
            {
                 _specialEnumName = value;
            }
        }
        [ConfigXMLField("alternateName")]
        public string AlternateName { get; set; }
        /// <summary>
        /// No default is set, so Visible is false unless the XML sets it. ControlDefinition, by
        /// contrast, starts visible.
        /// </summary>
        [ConfigXMLField("visible")]
        public bool Visible { get; set; }

        [ConfigXMLField("imageSource")]
        public string ImageSource { get; set; }
        [ConfigXMLField("navigationWidget")]
        public string NavigationWidget { get; set; }

    }
}
