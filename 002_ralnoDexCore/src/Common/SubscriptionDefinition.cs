/*
 * Holds subscription settings read from configuration: a single-precision publishing interval, an
 * updateOnce flag, and a priority string that starts as "Medium" and keeps that value until
 * configuration assigns another.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// SubscriptionDefinition is used to specify the subscription parameters 
    /// of a fieldbus variable.
    /// </summary>
    [Serializable]
    public class SubscriptionDefinition : ConfigurationElement
    {
        [ConfigXMLField("publishingInterval")]
        public Single PublishingInterval { get; set; }

        [ConfigXMLField("updateOnce")]
        public bool UpdateOnce { get; set; }

        private string _Priority = "Medium";
        [ConfigXMLField("priority")]
        public string Priority
        {
            get
            {
                return _Priority;
            }
            set
            {
                _Priority = value;
            }
        }
        
    }
}
