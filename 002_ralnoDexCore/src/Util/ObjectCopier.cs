#region Namespaces

using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

#endregion

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Provides methods to copy object to inner values.
    /// </summary>
    public static class ObjectCopier
    {
        #region Public Methods

        /// <summary>
        /// Perform deep copy operation on the object
        /// </summary>
        /// <typeparam name="T">Given object type</typeparam>
        /// <param name="source">Source object</param>
        /// <returns>Cloned Object as type T</returns>
        public static T Clone<T>(T source)
        {
            // Checks the declared type T, not the runtime type; a serializable T holding a
            // non-serializable member still throws during Serialize.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (System.Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            // Serializing and reading back through binary formatting gives a copy that shares no
            // referenced objects with the source.
            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();

            using (stream)
            {
                formatter.Serialize(stream, source);
                // The stream must be rewound to the start before reading back what was just
                // written.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
        #endregion
    }
}
