#region NameSpaces

using System;

#endregion

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Provides information when the asynchronous operation has been been cancelled.
    /// </summary>
    public class DpiAsyncOperationCancelledException : System.Exception
    {
        #region Constructor
        /// <summary>
        /// Thrown by CancellationToken.ThrowIfCancellationRequested once cancellation has been
        /// requested.
        /// </summary>
        public DpiAsyncOperationCancelledException() { }

        public DpiAsyncOperationCancelledException(string message) : base(message) { }

        public DpiAsyncOperationCancelledException(string message, Exception innerException) : base(message, innerException) { }
        #endregion
    }
}
