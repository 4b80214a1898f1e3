#region NameSpaces

using System;

#endregion

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Provides methods that can be used to control an asynchronous operation, and that represents the status of the operation.
    /// </summary>
    public class DpiAsyncOperation<T> : DpiAsyncOperation
    {
        #region Private Vars

        /// <summary>
        /// Holds the value passed to Complete; read only through Result once the operation is
        /// marked completed.
        /// </summary>
        T _Result;

        #endregion



        #region Constructors

        /// <summary>
        /// Both constructors only forward to the base class, which owns the callback, state and
        /// completion signalling.
        /// </summary>
        public DpiAsyncOperation(AsyncCallback cb, Object state)
            : base(cb,state)
        {
        }

        public DpiAsyncOperation(Guid asyncResultId, AsyncCallback callback, Object state)
            : base(asyncResultId, callback, state)
        {
        }

        #endregion

        #region Interface Implementation  

        /// <summary>
        /// Gets the asynchronous operation result value. 
        /// </summary>
        public T Result
        {
            get
            {
                // Taken under the same lock Complete uses, so a reader never sees the completed
                // flag set before the result is stored.
                lock (_SyncRoot)
                {
                    if (!_IsCompleted)
                    {
                        throw new System.InvalidOperationException("Result of asynchronous operation requested before completion");
                    }

                    if (_Exception != null)
                    {
                        // A stored failure is rethrown here in place of returning the default
                        // value.
                        throw _Exception;
                    }

                    return _Result;
                }
            }
        }

        /// <summary>
        /// Completes the asynchronous operation
        /// </summary>
        /// <param name="result">Result of the asynchronous execution</param>
        public void Complete(T result)
        {
            lock (_SyncRoot)
            {
                // The result is written before the completed flag so any reader that sees
                // completion also sees the value.
                _Result = result;

                _IsCompleted = true;
            }

            // Signalled outside the lock so callbacks run from completion cannot block other
            // threads reading Result.
            SignalCompletion();
        }

        #endregion
    }
}
