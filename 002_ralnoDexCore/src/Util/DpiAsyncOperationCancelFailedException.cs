#region NameSpaces

using System;

#endregion

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Provides information when the asynchronous operation fails during calling the cancel method. 
    /// </summary>
    public class DpiAsyncOperationCancelFailedException : System.Exception
    {
        #region Constructor
        /// <summary>
        /// Raised when a request to cancel an asynchronous operation does not succeed; carries only
        /// a message and an optional inner exception.
        /// </summary>
        public DpiAsyncOperationCancelFailedException() { }

        public DpiAsyncOperationCancelFailedException(string message) : base(message) { }

        public DpiAsyncOperationCancelFailedException(string message, Exception innerException) : base(message, innerException) { }
        #endregion
    }
}
