namespace ralnoDex.Core.Util
{
    using System;    
    using System.Collections;    
    using System.Collections.Generic;    
    using System.Diagnostics;

    /// <summary>
    /// This class validates the arguments.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Argument should not be NULL.
        /// </summary>
        /// <param name="argumentValue">The value.</param>
        /// <param name="argumentName">Name of the argument.</param>
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            // Checks are Debug.Assert only; in release builds nothing is raised and execution
            // continues.
            if (argumentValue == null)
            {
                Debug.Assert(false, "Argument is null", argumentName);
            }
        }

        /// <summary>
        /// Typed form of ArgumentNotNull.
        /// </summary>
        public static void ArgumentNotNull<T>(T argumentValue, string argumentName)
        {
            ArgumentNotNull((object)argumentValue, argumentName);
        }

        /// <summary>
        /// Argument should not be NULL or Empty string 
        /// </summary>
        /// <param name="argumentValue">The value.</param>
        /// <param name="argumentName">Name of the argument.</param>
        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            ArgumentNotNull(argumentValue, argumentName);
            // With a null argument this line throws NullReferenceException, since the check above
            // does not stop execution.
            if (argumentValue.Length == 0)
            {
                Debug.Assert(false, "Argument is null or Argument value is empty", argumentName);
            }
        }

        /// <summary>
        /// String value should not be null or Empty.
        /// </summary>
        /// <param name="argumentValue">The value.</param>
        /// <param name="argumentName">Name of the argument.</param>
        public static void StringNotNullOrEmpty(string argumentValue, string argumentName)
        {
            // Same check as ArgumentNotNullOrEmptyString with a different message.
            ArgumentNotNull(argumentValue, argumentName);
            if (argumentValue.Length == 0)
            {
                Debug.Assert(false, "Argument string value is empty", argumentName);
            }
        }

        /// <summary>
        /// Collection should contains items
        /// </summary>
        /// <param name="argumentValue">The value.</param>
        /// <param name="argumentName">Name of the argument.</param>
        public static void CollectionNotNullOrEmpty(ICollection argumentValue, string argumentName)
        {
            ArgumentNotNull(argumentValue, argumentName);
            // Counts through ICollection, so a null collection throws here after the assertion.
            if (argumentValue.Count == 0)
            {
                Debug.Assert(false, "Argument (Collection) count is '0' or Empty", argumentName);
            }
        }

        /// <summary>
        /// Expected key should be present for the dictionary item.
        /// </summary>
        /// <param name="argumentValue">The value.</param>
        /// <param name="argumentName">Name of the argument.</param>
        /// <param name="expectedKey">The expected key.</param>
        public static void ExpectedKeyPresentInDictionary(IDictionary argumentValue, string argumentName, object expectedKey)
        {
            // Both the dictionary and the key must be non-null; either null throws rather than
            // asserting.
            if (!argumentValue.Contains(expectedKey))
            {
                Debug.Assert(false, "The key " + expectedKey.ToString() + "Is not present in " + argumentName + " dictionary");
            }
        }

        /// <summary>
        /// Multiple keys validated in the dictionary items
        /// </summary>
        /// <param name="argumentValue">The value.</param>
        /// <param name="argumentName">Name of the argument.</param>
        /// <param name="expectedKeys">The expected keys.</param>
        public static void ExpectedKeysPresentInDictionary(IDictionary argumentValue, string argumentName, object[] expectedKeys)
        {
            // Each missing key raises its own assertion.
            foreach (object expectedKey in expectedKeys)
            {
                ExpectedKeyPresentInDictionary(argumentValue, argumentName, expectedKey);
            }
        }
    }
}
