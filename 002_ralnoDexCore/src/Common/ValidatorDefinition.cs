/*
 * Base of the validator definitions. ErrorDescription starts as an empty string rather than null,
 * and the setter stores any value, null included.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class ValidatorDefinition : ConfigurationElement
    {
        private string _ErrorDescription = string.Empty;
        
        [ConfigXMLField("errorDescription")]
        public string ErrorDescription
        {
            get { return _ErrorDescription; }
            set { _ErrorDescription = value; }
        }
    }
}
