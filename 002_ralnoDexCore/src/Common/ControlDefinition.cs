/*
 * Holds the attributes of one UI control as read from configuration XML, each public property tied
 * to an attribute name by ConfigXMLField. The constructor and field initializers give every
 * control a usable default state: enabled, visible, span 1 with no prepend or append, docked
 * "None", named "Layout", and sizes of -1. A few members derive values instead of returning
 * storage: DataItem and Action fall back to the inherited Name, and the Top setter keeps the
 * stored top at 20 or more. The remaining strings are stored as given, without checks.
 */
using System;
using ralnoDex.Core.Configuration;


namespace ralnoDex.Core.Common
{   
    /// <summary>
    /// ControlDefinition as the name suggests have various contorl attributes 
    /// that are used to render UI componetnts dynamically.
    /// </summary>
    [Serializable]
    public class ControlDefinition : ConfigurationElement
    {

        /// <summary>
        /// No initializer, so BackColor is null until configuration sets it.
        /// </summary>
        private string _BackColor;
        /// <summary>
        /// Runs after every field initializer in this class, including those declared below it, so
        /// a value set here wins over an initializer for the same member. Defaults: enabled,
        /// visible, not lazy, span 1 with prepend and append 0, title and unit shown, docked
        /// "None", not dock-fill, not bold, no scroll, dynamic, and empty strings for unit, data,
        /// label, enumeration, enableIf, prefix and delimiter.
        /// </summary>
        public ControlDefinition()
        {

            this.Enabled = true;
            this.Visible = true;
            this.LazyLoad = false;

            this.Prepend = 0;
            
            this.Span = 1;
            
           this.Append = 0;
          
            this.IsLast = false;
            
            this.NoTitle=false;
            this.DefaultUnit=string.Empty;
            // Setting DataItem to empty makes its getter return Name until a non-empty value is
            // configured.
            this.DataItem=string.Empty;  
            this.UnitItem=string.Empty;
            this.LabelItem=string.Empty;
            this.Enumeration = string.Empty;
            this.EnableIf = string.Empty;
            this.ShowUnit=true;

            this.Dock = "None";
            this.IsDockFill = false;
            this.Bold = false;
            this.PrefixLabel = String.Empty;
            this.Delimiter = String.Empty;
            this.Scroll = false;
            // Name is inherited; every control starts named "Layout", and both DataItem and Action
            // fall back to it, so until configuration renames the control those getters return
            // "Layout".
            this.Name = "Layout";
            this.IsDynamic = true;
        }

        /// <summary>
        /// Description and error description start empty rather than null; minimum width starts at
        /// -1, maximum width and maximum length at 0.
        /// </summary>
        private string _ErrorDescription=String.Empty;
        private string _Description = string.Empty;
        private int _Minwidth = -1;
        private int _maxwidth = 0;
        private bool _IsDefault = false;
        private int _maxLength=0;

        /// <summary>
        /// Overrides the inherited Initialize with an empty body, so calling it on a control does
        /// nothing here.
        /// </summary>
        public override void Initialize()
        {
        }

        [ConfigXMLField("backColor")]
        public string BackColor
        {
            get
            {
                return _BackColor;
            }
            set
            {
                _BackColor = value;
            }
        }
        /// <summary>
        /// Height, Width and LabelWidth all start at -1 and are protected, so subclasses can read
        /// or change them directly without going through the properties.
        /// </summary>
        protected int _Height = -1;

        [ConfigXMLField("height")]
        public int Height
        {
            get
            {
                return _Height;
            }
            set
            {
                _Height = value;
            }
            
        }

        /// <summary>
        /// _DisplayFormat, _Formatter and _Access have no initializer and no fallback, so their
        /// properties return null until set, unlike VariableDefinition, whose Formatter falls back
        /// to its data type.
        /// </summary>
        private string _DisplayFormat;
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
        private string _Formatter;
        [ConfigXMLField("formatter")]

        public string Formatter
        {
            get
            {
                return _Formatter;
            }
            set
            {
                _Formatter = value;
            }
        }
        [ConfigXMLField("errorDescription")]
        public string ErrorDescription
        {
            get
            {
                return _ErrorDescription;
            }
            set
            {
                _ErrorDescription = value;
            }
        }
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
        private string _Access;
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
        /// <summary>
        /// ElementIndex, TabIndent, Row and Column get no constructor default, so each is 0 until
        /// configuration sets it.
        /// </summary>
        [ConfigXMLField("elementIndex")]
        public int ElementIndex
        { set; get; }
        [ConfigXMLField("minwidth")]
        public int MinWidth
        {
            get
            {
                return _Minwidth;
            }
            set
            {
                _Minwidth = value;
            }
        }
        [ConfigXMLField("maxwidth")]
        public int MaxWidth
        {
            get
            {
                return _maxwidth;
            }
            set
            {
                _maxwidth = value;
            }
        }
        [ConfigXMLField("isDefault")]
        public bool IsDefault
        {
            get
            {
                return _IsDefault;
            }
            set
            {
                _IsDefault = value;
            }
        }
        [ConfigXMLField("maxLength")]
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }

        [ConfigXMLField("tabIndent")]
        public int TabIndent
        { set; get; }


        [ConfigXMLField("noTitle")]
        public bool NoTitle
        { set; get; }
        /// <summary>
        /// ToolTip and the three alignment strings have no default and stay null until set, while
        /// Halign and Valign below start as empty strings.
        /// </summary>
        [ConfigXMLField("toolTip")]
        public string ToolTip
        { set; get; }


        [ConfigXMLField("textAlignment")]
        public string TextAlignment
        { set; get; }

        [ConfigXMLField("verticalAlignment")]
        public string VerticalAlignment
        { set; get; }

        [ConfigXMLField("horizontalAlignment")]
        public string HorizontalAlignment
        { set; get; }

        [ConfigXMLField("scroll")]
        public bool Scroll
        { set; get; }

        [ConfigXMLField("navigationEvent")]
        public bool NavigationEvent
        { set; get; }

        private string _DataItem;
        [ConfigXMLField("dataItem")]
        public string DataItem
        {
            get
            {
                // IsNullOrEmpty sends both null and "" to the fallback: with dataItem unset and
                // Name "Flow", DataItem returns "Flow"; with dataItem "FlowRate", it returns
                // "FlowRate".
                if (!String.IsNullOrEmpty(_DataItem))
                {
                    return _DataItem;
                }
                return Name;
            }
            set
            {
                _DataItem = value;
            }
        }
        [ConfigXMLField("italic")]
        public bool Italic
        { set; get; }
        [ConfigXMLField("underline")]
        public bool Underline
        { set; get; }
        [ConfigXMLField("bold")]
        public bool Bold
        { set; get; }
        [ConfigXMLField("showUnit")]
        public bool ShowUnit
        { set; get; }
        [ConfigXMLField("enumeration")]
        public string Enumeration
        { set; get; }
        [ConfigXMLField("unitItem")]
        public String UnitItem
        { set; get; }
        [ConfigXMLField("labelItem")]
        public String LabelItem
        { set; get; }
        [ConfigXMLField("defaultUnit")]
        public string DefaultUnit
        { set; get; }
        [ConfigXMLField("prefixLabel")]
        public String PrefixLabel
        { set; get; }

        /// <summary>
        /// Mapped to the attribute spelled "Delimiter" with a capital D, unlike the camel-case
        /// attribute names used elsewhere in this class.
        /// </summary>
        [ConfigXMLField("Delimiter")]
        public String Delimiter
        { set; get; }




               
        protected int _Width = -1;

        [ConfigXMLField("width")]
        public int Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
            }
        }

        protected int _LabelWidth = -1;

        [ConfigXMLField("labelwidth")]
        public int LabelWidth
        {
            get
            {
                return _LabelWidth;
            }
            set
            {
                _LabelWidth = value;
            }
        }
        protected string _Margin = string.Empty;

        [ConfigXMLField("margin")]
        public string Margin
        {
            get
            {
                return _Margin;
            }
            set
            {
                _Margin = value;
            }
        }

        /// <summary>
        /// Left starts at 5 and has no lower bound, unlike Top, whose setter clamps.
        /// </summary>
        protected int _left = 5;

        [ConfigXMLField("left")]
        public int Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }

        /// <summary>
        /// _top is protected, so a subclass writing it directly skips the clamp in the Top setter;
        /// through the property the stored value is never below 20.
        /// </summary>
        protected int _top = 20 ;

        [ConfigXMLField("top")]
        public int Top
        {
            get
            {
                return _top;
            }
            set
            {
                // Values below 20 are raised to 20: setting 5 or a negative number stores 20,
                // while setting 20 or 35 stores the value unchanged.
                if (value < 20)
                    _top = 20;
                else
                    _top = value;
            }
        }
        private string _halign = string.Empty;

        [ConfigXMLField("halign")]
        public string Halign
        {
            get
            {
                return _halign;
            }
            set
            {
                _halign = value;
            }
        }
        private string _valign = string.Empty;

        [ConfigXMLField("valign")]
        public string Valign
        {
            get
            {
                return _valign;
            }
            set
            {
                _valign = value;
            }
        }

        /// <summary>
        /// Enabled starts true from this initializer and again from the constructor; Visible is an
        /// auto-property whose true default comes only from the constructor.
        /// </summary>
        private bool _Enabled = true;

        [ConfigXMLField("enabled")]
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
        [ConfigXMLField("visible")]
        public bool Visible
        { set; get; }
        [ConfigXMLField("enableIf")]
        public string EnableIf
        { set; get; }
        [ConfigXMLField("includeIf")]
        public string IncludeIf
        { set; get; }
        [ConfigXMLField("isDockFill")]
        public bool IsDockFill
        { set; get; }

        [ConfigXMLField("dock")]
        public string Dock
        { set; get; }

        [ConfigXMLField("lazyLoad")]
        public bool LazyLoad
        { set; get; }

        [ConfigXMLField("span")]
        public int Span
        { set; get; }

        [ConfigXMLField("prepend")]
        public int Prepend
        { set; get; }

        [ConfigXMLField("append")]
        public int Append
        { set; get; }

        [ConfigXMLField("isLast")]
        public bool IsLast
        { set; get; }

        /// <summary>
        /// The backing field starts empty, so BinadableItemName returns null only if configuration
        /// assigns null.
        /// </summary>
        private string _BindableItemName = string.Empty;

        [ConfigXMLField("bindableItemName")]
        public string BinadableItemName
        {
            get
            {
                return _BindableItemName;
            }
            set
            {
                _BindableItemName = value;
            }
        }
        [ConfigXMLField("row")]
        public int Row
        { set; get; }

        [ConfigXMLField("column")]
        public int Column
        { set; get; }


        /// <summary>
        /// _autoWrite and _groupName have no initializer, so AutoWrite is false and GroupName is
        /// null until set.
        /// </summary>
        private bool _autoWrite;
        [ConfigXMLField("autoWrite")]
        public bool AutoWrite
        {
            get
            {
                return _autoWrite;
            }
            set
            {
                _autoWrite = value;
            }
        }
        private string _groupName;
        [ConfigXMLField("groupName")]
        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                _groupName = value;
            }
        }

        [ConfigXMLField("background")]
        public string Background
        { set; get; }
        [ConfigXMLField("foreground")]
        public string Foreground
        { set; get; }

        private bool _isImageRadioButton = false;
        [ConfigXMLField("isImageRadioButton")]
        public bool IsImageRadioButton
        {
            get
            {
                return _isImageRadioButton;
            }
            set
            {
                _isImageRadioButton = value;
            }
        }

        /// <summary>
        /// Minimum and Maximum are strings with no default, so they are null until set; Interval,
        /// also a string, starts as "1".
        /// </summary>
        [ConfigXMLField("minimum")]
        public string Minimum
        { set; get; }
        [ConfigXMLField("maximum")]
        public string Maximum
        { set; get; }

        private string _Interval = "1";
        [ConfigXMLField("interval")]
        public string Interval
        {
            get
            {
                return _Interval;
            }
            set
            {
                _Interval = value;
            }
        }
        private string _Action;
        [ConfigXMLField("action")]
        public string Action
        {
            get
            {
                // Only null falls back to Name; an empty configured action is returned as empty,
                // unlike DataItem, which also treats "" as missing. The constructor never sets
                // Action, so by default it returns Name.
                if (_Action == null)
                    return this.Name;
                return _Action;
            }
            set
            {
                _Action = value;
            }
        }
        [ConfigXMLField("actionType")]
        public string ActionType
        { set; get; }
        [ConfigXMLField("alertMessage")]
        public string AlertMessage
        { set; get; }
        [ConfigXMLField("preCondition")]
        public string PreCondition
        { set; get; }
        /// <summary>
        /// No initializer; the true default comes from the constructor.
        /// </summary>
        [ConfigXMLField("isDynamic")]
        public bool IsDynamic
        {
            get;
            set;
        }
    }
}
