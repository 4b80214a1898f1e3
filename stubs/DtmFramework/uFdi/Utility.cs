// Stands in for the FDI framework's helper (uFdi.Utility.DataContractSerializer<T>) that turns data contracts
// into XML text and back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace uFdi
{
    public static class Utility
    {
        public static class DataContractSerializer<T> where T : class
        {
            public static string Serialize(T value)
            {
                var text = new StringWriter();
                using (var writer = XmlWriter.Create(text))
                {
                    new DataContractSerializer(typeof(T)).WriteObject(writer, value);
                }
                return text.ToString();
            }

            /// <summary>Null when the text is not a serialized T.</summary>
            public static T Deserialize(string xml, IEnumerable<Type> knownTypes)
            {
                try
                {
                    using (var reader = XmlReader.Create(new StringReader(xml)))
                    {
                        return (T)new DataContractSerializer(typeof(T), knownTypes ?? Type.EmptyTypes).ReadObject(reader);
                    }
                }
                catch (Exception e) when (e is SerializationException || e is XmlException || e is InvalidCastException)
                {
                    return null;
                }
            }
        }
    }
}
