/*
 * Adds no members to ConfigurationElement; only its distinct type sets it apart.
 */
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    public class DDSubscriptionDefinition : ConfigurationElement
    {
       
    }

   
 }
