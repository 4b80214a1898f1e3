using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    ///<summary>
    /// MenuGroupDefinition is used to specify the menu items of the applicaiton,
    /// like File, Edit, Help, etc. inside the menu item eacj item will have their
    /// respective submenu list
    ///</summary>
    [Serializable]
    public class MenuGroupDefinition : ConfigurationElement
    {
        [ConfigXMLField("smallIconPath")]
        public String SmallIconPath { get; set; }

        [ConfigXMLField("action")]
        public String Action { get; set; }

        /// <summary>
        /// A menu group counts as a device menu unless isDeviceMenu is set to false.
        /// </summary>
        private bool _IsDeviceMenu = true;

        [ConfigXMLField("isDeviceMenu")]
        public bool IsDeviceMenu
        {
            get
            {
                return _IsDeviceMenu;
            }
            set
            {
                _IsDeviceMenu = value;
            }
        }

        /// <summary>
        /// ActionType and Mode start empty rather than null, while Action and SmallIconPath stay
        /// null when they are not configured.
        /// </summary>
        private string _ActionType=String.Empty;

        [ConfigXMLField("actionType")]
        public String ActionType
        {
            get
            {
                return _ActionType;
            }
            set
            {
                _ActionType = value;
            }
        }

        private string _Mode = String.Empty;

        [ConfigXMLField("mode")]
        public string Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }
    }
}
