/*
 * Holds the configuration metadata of one variable: data type, length, units and enumeration
 * names, display formatting, access, limits and caching settings, each mapped from an XML
 * attribute through ConfigXMLField. The constructor fixes the defaults a variable has before
 * configuration is applied, and the Formatter getter falls back to the data type, so a variable
 * without its own formatter reports its data type as its formatter. DataType is virtual, so
 * subclasses may change how it is reported.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// VariableDefinition holds the configuration metadata for a given 
    /// variable as opposed to VariableInstance that holds the 
    /// related runtime objects of the variable..
    /// </summary>
    [Serializable]
    public class VariableDefinition : ConfigurationElement
    {

        /// <summary>
        /// Backing fields for the properties below; none of these but _Source has an initializer,
        /// so the string fields start null and _Length starts at 0.
        /// </summary>
        string _DataType;
        int _Length;
        string _SpecialUnit;

        string _DynamicPrecision;

        string _DisplayFormat;
        string _Formatter;
        string _Source = "Application";

        private string _Access;

        /// <summary>
        /// Sets defaults after the field initializers run: source "Application", storage type
        /// "Static", empty limit strings, no sorting or caching, and Expiry -1.
        /// </summary>
        public VariableDefinition()
        {
            this.Source = "Application";
            this.StorageType = "Static";
            this.LowerLimit = String.Empty;
            this.UpperLimit = String.Empty;

            this.IsSort = false;
            this.IsCacheable = false;
            this.Expiry = -1;
        }

        /// <summary>
        /// eg: float,double, 
        /// </summary>
        [ConfigXMLField("dataType")]
        public virtual string DataType
        {
            // Returned as stored. The property is virtual, but Formatter reads the _DataType field
            // directly, so an override of DataType does not change Formatter's fallback.
            get
            {
                return _DataType;
            }
            set
            {
                _DataType = value;
            }
        }
        [ConfigXMLField("length")]
        public int Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }
        [ConfigXMLField("specialUnit")]
        public string SpecialUnit
        {
            get
            {
                return _SpecialUnit;
            }
            set
            {
                _SpecialUnit = value;
            }
        }
        
        [ConfigXMLField("dynamicPrecision")]
        public string DynamicPrecision
        {
            get
            {
                return _DynamicPrecision;
            }
            set
            {
                _DynamicPrecision = value;
            }
        }

        [ConfigXMLField("displayFormat")]
        public string DisplayFormat
        {
            get
            {
                return _DisplayFormat;
            }
            set
            {
                _DisplayFormat = value;
            }
        }
        [ConfigXMLField("formatter")]

        public string Formatter
        {
            get
            {
                // Only null falls back: an empty formatter value is returned as empty, not
                // replaced. Example: dataType "float" with no formatter gives "float"; adding
                // formatter "F2" gives "F2".
                if (_Formatter != null)
                {
                    return _Formatter;
                }
                return _DataType;
            }
            set
            {
                _Formatter = value;
            }
        }

        /// <summary>
        /// Currently used for so-called "Application" Variable Loading
        /// </summary>
        [ConfigXMLField("source")]
        public string Source
        {
            get
            {
                return _Source;
            }
            set
            {
                _Source = value;
            }
        }

        /// <summary>
        /// ScalingFactor and Operation are kept as unparsed strings, null until set; nothing in
        /// this class reads them.
        /// </summary>
        [ConfigXMLField("scalingFactor")]
        public string ScalingFactor { get; set; }

        [ConfigXMLField("operation")]
        public string Operation { get; set; }

        [ConfigXMLField("access")]
        public string Access
        {
            get
            {
                return _Access;
            }
            set
            {
                _Access = value;
            }
        }

        string _Description = string.Empty;

        [ConfigXMLField("description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }

        }

        /// <summary>
        /// MinValue and MaxValue are integers starting at 0, separate from the string limits
        /// UpperLimit and LowerLimit, which the constructor sets to empty.
        /// </summary>
        [ConfigXMLField("minValue")]
        public int MinValue { get; set; }

        [ConfigXMLField("maxValue")]
        public int MaxValue { get; set; }
        [ConfigXMLField("upperLimit")]
        public string UpperLimit { get; set; }

        [ConfigXMLField("lowerLimit")]
        public string LowerLimit { get; set; }

        [ConfigXMLField("storageType")]
        public string StorageType { get; set; }


        [ConfigXMLField("isCacheable")]
        public bool IsCacheable { get; set; }


        [ConfigXMLField("expiry")]
        public long Expiry { get; set; }


        /// <summary>
        /// IsExpired gets no constructor default and starts false, while Expiry starts at -1 and
        /// IsCacheable at false.
        /// </summary>
        [ConfigXMLField("isExpired")]
        public bool IsExpired { get; set; }




        /// <summary>
        /// Unit, Enum, Status and DefaultValue have no defaults and stay null until configuration
        /// sets them; IsEditable starts false.
        /// </summary>
        [ConfigXMLField("unit")]
        public string Unit
        {
            get;
            set;
        }

        [ConfigXMLField("enum")]
        public string Enum
        {
            get;
            set;
        }


        [ConfigXMLField("isSort")]
        public bool IsSort
        {
            get;
            set;
        }

        [ConfigXMLField("isEditable")]
        public bool IsEditable
        {
            get;
            set; 
        }

        [ConfigXMLField("status")]
        public string Status
        {
            get;
            set;
        }

        [ConfigXMLField("defaultValue")]
        public string DefaultValue
        {
            get;
            set;
        }

        [ConfigXMLField("includeIf")]
        public string IncludeIf { get; set; }


    }
}
