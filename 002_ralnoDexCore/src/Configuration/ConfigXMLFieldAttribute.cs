using System;

namespace ralnoDex.Core.Configuration
{
    /// <summary>
    /// Names the XML attribute that the section handlers copy into the marked property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ConfigXMLFieldAttribute : Attribute
    {
        public ConfigXMLFieldAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
