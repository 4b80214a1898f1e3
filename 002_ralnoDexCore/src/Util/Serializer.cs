namespace ralnoDex.Core.Util
{
	using System;  
	using System.IO;    
	using System.Text;  
	using System.Xml;  
	using System.Xml.Serialization;

	/// <summary>
	/// Provides methods to perform serialize and de-serialize operations
	/// </summary>
	/// <typeparam name="T">Object type of the needed serialize and de-serialize operations</typeparam>
    public class Serializer<T> where T : class
    {
		#region  Static Methods 
        ///// <summary>
        ///// Method to serialize the input XML
        ///// </summary>
        ///// <param name="objectToSerialize">Object which needed to be serialized</param>
        ///// <returns>Sring that represent the object that been serialized</returns>
        public static string Serialize(T objectToSerialize, XmlSerializerNamespaces namespaces = null)
        {
            // Returns an empty string both for a null object and when serialization fails, so
            // callers cannot tell the two apart.
            string serializedXML = string.Empty;
            try
            {
                if (objectToSerialize == null)
                {
                    return serializedXML;
                }

                //Explicitly declaring the Encoding style of xml will too many junk 
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = new UnicodeEncoding(false, false),
                    Indent = false,
                    CheckCharacters = false,
                    OmitXmlDeclaration = false



                };

                // A StringWriter always reports UTF-16, which matches the Unicode encoding set
                // above, so the XML declaration written agrees with the string.
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        // Uses the runtime type of the object, so a subclass is written with its
                        // own members.
                        XmlSerializer xmlSerializer = new XmlSerializer(objectToSerialize.GetType());
                        xmlSerializer.Serialize(xmlWriter, objectToSerialize, namespaces);
                        // The string is read before the writer is closed; the writer may still
                        // hold buffered text that is not yet in it.
                        serializedXML = stringWriter.ToString();
                        xmlWriter.Close();
                    }

                    stringWriter.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; nothing is thrown to the caller.
                Console.WriteLine(ex);
            }

            return serializedXML;
        }      
        ///// <summary>
        ///// Method to de-serialize the input XML
        ///// </summary>
        ///// <param name="serializedData">Object serialized as string</param>
        ///// <returns>De - serialized object</returns>
        public static T Deserialize(string serializedData)
        {
            T resultObject = default(T);
            // Null or empty input gives null without attempting to parse.
            if (string.IsNullOrEmpty(serializedData))
            {
                return resultObject;
            }
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings()
                {
                    CheckCharacters = false
                };
                using (XmlReader reader = XmlReader.Create(new StringReader(serializedData), settings))
                {
                    // Reads as T itself, not a subtype; a mismatched root element throws and ends
                    // in the catch, returning null.
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    object result = serializer.Deserialize(reader);

                    if (result != null)
                    {
                        // An object not assignable to T becomes null through the as cast.
                        resultObject = result as T;
                    }

                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                // Parse and type errors are swallowed and null is returned.
                Console.WriteLine(ex);
            }

            return resultObject;
        }
		#endregion
    }
}
