namespace ralnoDex.Core.Util
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Threading;

    /// <summary>
    /// Provides information to check for operation cancellation requests.
    /// Throw an exception for a cancellation request.
    /// </summary>
    public class CancellationToken
    {
        #region Member

        /// <summary>
        /// Gets whether cancellation has been request for this token
        /// </summary>
        public bool IsCancellationRequested
        {
            get
            {
                // Reads and writes go through a private lock so a request set on one thread is
                // seen by readers on others.
                lock (_CancellationRequestedLock)
                {
                    return _IsCancellationRequested;
                }
            }
            private set
            {
                lock (_CancellationRequestedLock)
                {
                    _IsCancellationRequested = value;
                }
            }
        }

        #endregion


        private object _CancellationRequestedLock = null;

        private bool _IsCancellationRequested = false;

        #region Constructor
        public CancellationToken()
        {
            _CancellationRequestedLock = new object();
        }
        #endregion
        #region Method

        /// <summary>
        /// set the request to cacell the token
        /// </summary>
        public void Cancel()
        {
            // Once set, the flag stays true for the life of the token.
            IsCancellationRequested = true;
        }

        /// <summary>
        /// throws an operation cancelled exception if the cancellation has been 
        /// requested for this instance of cancellation token
        /// </summary>
        public void ThrowIfCancellationRequested()
        {
            // Reads the field directly, bypassing the lock the property uses.
            if(_IsCancellationRequested)
            {
                throw new DpiAsyncOperationCancelledException("Operation cancelled");
            }
        }

        #endregion
    }
}
