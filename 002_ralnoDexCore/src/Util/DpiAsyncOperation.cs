using System;
using System.Threading;

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// A basic <see cref="IAsyncResult"/> implementation based on the framework.
    /// </summary>
    public class DpiAsyncOperation : IAsyncResult, IDisposable
    {

        /// <summary>
        /// The field used to synchronize access to this instance
        /// </summary>
        protected readonly Object _SyncRoot = null;

        /// <summary>
        /// The callback used when the result is completed
        /// </summary>
        protected readonly AsyncCallback _Callback = null;

        /// <summary>
        /// The wait handle signalled when the operation is complete
        /// </summary>
        protected readonly ManualResetEvent _WaitHandle = null;

        /// <summary>
        /// State information associated to this asynchronous operation
        /// </summary>
        protected readonly Object _AsyncState = null;

        /// <summary>
        /// Indicates the the asynchronous operation has completed
        /// </summary>
        protected bool _IsCompleted = false;

        /// <summary>
        /// Indicates if the asynchronous operation completed synchronously
        /// </summary>
        protected bool _CompletedSynchronously = false;

        /// <summary>
        /// Unique identifier for this result
        /// </summary>
        protected readonly Guid _AsyncResultId = Guid.Empty;

        /// <summary>
        /// An exception when the operation failed. Exceptions are marshalled. 
        /// </summary>
        protected Exception _Exception = null;

        /// <summary>
        /// The cts src token
        /// </summary>
        protected CancellationTokenSource _CancellationTokenSrc = null;

        /// <summary>
        /// A constructor which takes an <see cref="System.AsyncCallback"/> and state.
        /// </summary>
        public DpiAsyncOperation(AsyncCallback callback, object state)
        {
            this._Callback = callback;
            this._AsyncState = state;
            this._IsCompleted = false;
            // A manual-reset event stays signalled once set, so waiters arriving after completion
            // return at once.
            this._WaitHandle = new ManualResetEvent(false);
            this._SyncRoot = new Object();
            this._AsyncResultId = Guid.NewGuid();
            // Each operation owns its own token source, used only by Cancel and
            // ThrowIfCancellationRequested.
            _CancellationTokenSrc = new CancellationTokenSource();

        }

        /// <summary>
        /// A constructor which takes an async, <see cref="System.AsyncCallback"/> and state.
        /// </summary>
        public DpiAsyncOperation(Guid asyncResultId, AsyncCallback callback, object state)
        {
            this._Callback = callback;
            this._AsyncState = state;
            this._IsCompleted = false;
            this._WaitHandle = new ManualResetEvent(false);
            this._SyncRoot = new Object();
            // The id is used as given, and keeping it unique is up to the caller.
            this._AsyncResultId = asyncResultId;
            _CancellationTokenSrc = new CancellationTokenSource();
        }

        #region IAsyncResult Impl.

        /// <summary>
        /// Gets the user-defined object that qualifies or 
        /// contains information about an asynchronous operation.
        /// </summary>
        public object AsyncState
        {
            get
            {
                return _AsyncState;
            }
        }
        /// <summary>
        /// Gets a <see cref="WaitHandle"/> that is used to wait
        /// for an asynchronous operation to complete.
        /// </summary>
        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get
            {
                return _WaitHandle;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous
        /// operation completed synchronously.
        /// </summary>
        public bool CompletedSynchronously
        {
            get
            {
                lock (_SyncRoot)
                    return _CompletedSynchronously;
            }
            protected set
            {
                _CompletedSynchronously = value;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous
        /// operation has completed.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                lock (_SyncRoot)
                    return _IsCompleted;
            }
        }

        #endregion

        /// <summary>
        /// Returns the exception if one occurred during operation execution. 
        /// </summary>
        public Exception Exception
        {
            get
            {
                lock (_SyncRoot)
                    return this._Exception;
            }
        }

        /// <summary>
        /// An unique identifier for this result.
        /// </summary>
        public Guid Id
        {
            get
            {
                return this._AsyncResultId;
            }
        }
        public void Complete()
        {
            // The flag is set under the lock before signalling, so waiters and the callback see
            // IsCompleted as true. A second call signals again and queues another callback.
            lock (_SyncRoot)
                _IsCompleted = true;

            SignalCompletion();
        }
        /// <summary>
        /// Handles the exception that was encountered during operation execution. 
        /// </summary>
        public void HandleException(Exception e)
        {
            lock (_SyncRoot)
            {
                this._Exception = e;
                _IsCompleted = true;
            }
            SignalCompletion();
        }

        protected void SignalCompletion()
        {
            // Waiters are released before the callback is queued. The callback always runs on a
            // thread-pool thread, never on the completing thread.
            _WaitHandle.Set();
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.InvokeCallback));
        }

        protected void InvokeCallback(object state)
        {
            if (null != _Callback)
            {
                // Callback exceptions are swallowed, because an unhandled exception on a
                // thread-pool thread ends the process.
                try { _Callback(this); }
                catch (Exception) { }
            }
        }

        public void Cancel()
        {
            // Cancelling only sets the token; it neither completes the operation nor signals
            // waiters. The work must poll ThrowIfCancellationRequested, which throws
            // OperationCanceledException.
            if (IsCompleted)
                return;

            this._CancellationTokenSrc.Cancel();
        }

        public void ThrowIfCancellationRequested()
        {
            if (this._CancellationTokenSrc != null)
            {
                this._CancellationTokenSrc.Token.ThrowIfCancellationRequested();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Once the handle is closed, Complete or HandleException would throw
                // ObjectDisposedException from Set, and AsyncWaitHandle returns a closed handle.
                lock (_SyncRoot)
                {
                   
                    if (_WaitHandle != null)
                    {
                        _WaitHandle.Close();
                        _WaitHandle.Dispose();
                    }
                }
            }
        }

    }
}
