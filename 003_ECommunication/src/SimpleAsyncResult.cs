using System;
using System.Threading;

namespace ECommunication
{
    /// <summary>
    /// Simple implementation of async result
    /// </summary>
    internal class SimpleAsyncResult : IAsyncResult, IDisposable
    {
        /// <summary>
        /// Sync operation accessor
        /// </summary>
        private object _syncObject = new object();

        /// <summary>
        /// The async callback
        /// </summary>
        private AsyncCallback _callback;

        /// <summary>
        /// The flag indicating the operation if completed
        /// </summary>
        private volatile bool _isCompleted;


        /// <summary>
        /// The flag indicating the operation has been completed synchronously
        /// </summary>
        private volatile bool _completedSynchronously;


        /// <summary>
        /// Reset event
        /// </summary>
        private volatile ManualResetEvent _resetEvent;

        /// <summary>
        /// Async state
        /// </summary>
        private volatile object _asyncState;

        /// <summary>
        /// Result of the operation
        /// </summary>
        private volatile object _result;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callback">Async callback</param>
        /// <param name="asyncState">Background operation state.</param>
        public SimpleAsyncResult(AsyncCallback callback, object asyncState)
        {
            _callback = callback;
            _asyncState = asyncState;
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // The event exists only if AsyncWaitHandle was read, so there may be nothing to close.
            if (_resetEvent != null)
            {
                _resetEvent.Close();
            }        
        }

        /// <summary>
        /// Completes the asynchronous result with completion status checking.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="completedSynchronously">if set to <c>true</c> [completed synchronously].</param>
        public void Complete(object result, bool completedSynchronously)
        {
            // The result is written before the completion flag, so a reader that sees IsCompleted
            // true also sees the result.
            _result = result;
            // This lock pairs with the double-checked creation in AsyncWaitHandle. Either the
            // event already exists and is set here, or it is created later and set there because
            // _isCompleted is already true.
            lock (_syncObject)
            {
                _isCompleted = true;
                _completedSynchronously = completedSynchronously;

                if (_resetEvent != null)
                {
                    _resetEvent.Set();
                }
            }

            // The callback runs outside the lock and after the event is set, so waiters are
            // released even if the callback blocks or throws.
            if (_callback != null)
            {
                _callback(this);
            }
        }

        /// <summary>
        /// Gets a user-defined object that qualifies or contains information about an asynchronous operation.
        /// </summary>
        /// <returns>A user-defined object that qualifies or contains information about an asynchronous operation.</returns>
        public object AsyncState
        {
            get { return _asyncState; }
        }

        /// <summary>
        /// Gets the result of the asynchronous operation.
        /// </summary>
        /// <value>The result.</value>
        public object Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Gets a <see cref="T:System.Threading.WaitHandle"/> that is used to wait for an asynchronous operation to complete.
        /// </summary>
        /// <returns>A <see cref="T:System.Threading.WaitHandle"/> that is used to wait for an asynchronous operation to complete.</returns>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // The event is created lazily, on the first read only.
                if (_resetEvent == null)
                {
                    lock (_syncObject)
                    {
                        if (_resetEvent == null)
                        {
#pragma warning disable S2930 // "IDisposables" should be disposed
                            _resetEvent = new ManualResetEvent(false);
#pragma warning restore S2930 // "IDisposables" should be disposed
                            // This covers completion that happened before the handle was first
                            // requested, so waiting on it does not block forever.
                            if (_isCompleted)
                            {
                                _resetEvent.Set();
                            }
                        }
                    }                
                }

                return _resetEvent;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation completed synchronously.
        /// </summary>
        /// <returns>true if the asynchronous operation completed synchronously; otherwise, false.</returns>
        public bool CompletedSynchronously
        {
            get { return _completedSynchronously; }
        }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation has completed.
        /// </summary>
        /// <returns>true if the operation is complete; otherwise, false.</returns>
        public bool IsCompleted
        {
            get { return _isCompleted; }
        }
    }
}
