/*
 * Runs a batch of client tasks as one exchange, either on the caller's thread through Invoke or on
 * a new thread through BeginInvoke and EndInvoke. Both paths enter CheckedStart. It turns each
 * task without an Error into a server task, sends them all in one ClientContext.ExecuteTasks call,
 * and then gives each server task back to its client task through SetResult. The Finished event
 * ends every run. The nested async result listens for it to mark itself complete, signal its wait
 * handle and call the callback. Abort sets a flag and interrupts the worker, so the next
 * checkpoint throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using ECommunicationServer;
using ECommunicationServer.Tasks;

namespace ECommunication.EKontrol.ClientTasks
{
    internal class B2BClientMultiTask
    {
        #region Fields

        /// <summary>
        /// Assigned only by BeginInvoke; Invoke runs on the caller's thread, so Abort can only stop
        /// a background run.
        /// </summary>
        private Thread _workerThread;
        /// <summary>
        /// Set by Abort and checked by CheckAborting between steps; reset at the start of every
        /// Invoke or BeginInvoke.
        /// </summary>
        private bool _aborting;

        #endregion // Fields

        #region Class B2BClientMultiTaskAsyncResult

        /// <summary>
        /// The IAsyncResult returned by BeginInvoke; it completes when the owning multi-task raises
        /// Finished, which happens on the worker thread.
        /// </summary>
        private class B2BClientMultiTaskAsyncResult : IAsyncResult, IDisposable
        {
            // Safe fields
            private B2BClientMultiTask _task;
            // Async supporting fields
            private volatile AsyncCallback _callback;
            private volatile Boolean _isCompleted;
            /// <summary>
            /// Created lazily by AsyncWaitHandle, so no event exists unless someone asks to wait.
            /// </summary>
            private volatile ManualResetEvent _resetEvent;
            // Synchronization helper
            private Object _syncObject = new Object();

            // Constructor is safe function (only create AsyncResult from parameters)

            public B2BClientMultiTaskAsyncResult(B2BClientMultiTask task, AsyncCallback callback,
                Object asyncState)
            {
                if (task == null)
                    throw new ArgumentNullException("task");

                _task = task;
                _callback = callback;
                AsyncState = asyncState;
                // Subscribing here, before BeginInvoke starts the thread, ensures the Finished
                // raised at the end of the run cannot be missed.
                task.Finished += Task_ThreadFinished;
            }

            // Finalizer as a resource safety

            ~B2BClientMultiTaskAsyncResult()
            {
                Dispose(false);
            }

            /// <summary>
            ///  Release all IDisposable instance fields in this method.
            /// </summary>
            /// <param name="disposing">
            ///  true for disposing;
            ///  false for finalizing.
            /// </param>

            private void Dispose(Boolean disposing)
            {
                _task.Finished -= Task_ThreadFinished;
                lock (_syncObject)
                {
                    if (_resetEvent != null)
                    {
                        _resetEvent.Close();
                        _resetEvent = null;
                    }
                }
                _callback = null;
            }

            #region Event Handlers

            /// <summary>
            /// Unsubscribing first keeps the completion from firing more than once for this result.
            /// </summary>
            private void Task_ThreadFinished(object sender, EventArgs e)
            {
                _task.Finished -= Task_ThreadFinished;
                Complete();
            }

            #endregion // Event Handlers

            // Helper method

            private void Complete()
            {
                AsyncCallback callback;
                // The flag and Set happen under the same lock as AsyncWaitHandle's creation, so a
                // handle created concurrently is either already set here or is created signalled
                // because _isCompleted is true.
                lock (_syncObject)
                {
                    callback = _callback;
                    _isCompleted = true;
                    if (_resetEvent != null)
                        _resetEvent.Set();
                }

                // The callback runs outside the lock on the worker thread, after IsCompleted is
                // true, so a callback that calls EndInvoke does not block.
                if (callback != null)
                    callback(this);
                _callback = null;
            }

            #region IAsyncResult Implementation

            public object AsyncState
            {
                get;
                private set;
            }

            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    // Double-checked creation under the lock; if the run has already finished, the
                    // new event is set at once so WaitOne returns immediately.
                    if (_resetEvent == null)
                        lock (_syncObject)
                            if (_resetEvent == null)
                            {
                                _resetEvent = new ManualResetEvent(false);
                                if (_isCompleted)
                                    _resetEvent.Set();
                            }

                    return _resetEvent;
                }
            }

            public bool CompletedSynchronously
            {
                // Always false, because BeginInvoke always runs the work on a separate thread.
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return _isCompleted; }
            }

            #endregion // IAsyncResult Implementation

            #region IDisposable Implementation

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion // IDisposable Implementation
        }

        #endregion // Class B2BClientMultiTaskAsyncResult

        #region Properties

        /// <summary>
        /// Fixed at construction; ProcessInternal matches results back to tasks by position in this
        /// array.
        /// </summary>
        public B2BClientTask[] Tasks { get; private set; }

        /// <summary>
        /// Set by BeginInvoke before the thread starts and cleared in CheckedStart's finally;
        /// Invoke and BeginInvoke refuse to start while it is true.
        /// </summary>
        public bool IsAsyncProcessing { get; private set; }

        public Exception Error { get; private set; }
        #endregion // Properties

        #region Constructors

        public B2BClientMultiTask(IEnumerable<B2BClientTask> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            var list = new List<B2BClientTask>();
            foreach (var task in collection)
                list.Add(task);
            // The sequence is enumerated once into a list, so a lazy source is evaluated only
            // once, and null entries are rejected before anything runs.
            if (list.Exists(T => T == null))
                throw new ArgumentException("Some of tasks are null");
            Tasks = list.ToArray();
        }
        #endregion // Constructors

        #region Events

        public event EventHandler Finished;

        /// <summary>
        /// Raised from CheckedStart's finally, on the worker thread for BeginInvoke runs and on the
        /// caller's thread for Invoke.
        /// </summary>
        protected virtual void OnFinished(EventArgs e)
        {
            if (Finished != null)
                Finished(this, e);
        }

        #endregion // Events

        #region Process methods and functions

        /// <summary>
        /// Returns only after the whole run and the Finished event are done; a failure is reported
        /// through Error, not thrown.
        /// </summary>
        public void Invoke(ClientContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            if (IsAsyncProcessing)
                throw new InvalidOperationException("Background processing is already running");

            _aborting = false;
            CheckedStart(ctx);
        }

        public IAsyncResult BeginInvoke(ClientContext ctx, AsyncCallback callback)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            if (IsAsyncProcessing)
                throw new InvalidOperationException("Background processing is already running");

            // If creating or starting the thread throws, success stays false, and the finally
            // clears IsAsyncProcessing and disposes the result to drop its Finished subscription
            // before the exception propagates.
            Boolean success = false;
            B2BClientMultiTaskAsyncResult result =
                new B2BClientMultiTaskAsyncResult(this, callback, this);
            try
            {
                IsAsyncProcessing = true;
                _aborting = false;
                _workerThread = new Thread(CheckedStart);
                _workerThread.Start(ctx);

                success = true;
            }
            finally
            {
                if (!success)
                {
                    IsAsyncProcessing = false;
                    result.Dispose();
                }
            }

            return result;
        }

        public void EndInvoke(IAsyncResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            var myResult = result as B2BClientMultiTaskAsyncResult;
            // Only results created by this class's BeginInvoke are accepted.
            if (!(result is B2BClientMultiTaskAsyncResult))
                throw new ArgumentException(String.Format("Wrong type '{0}' of result.", result.GetType().Name));
            // EndInvoke waits for completion, then releases the result's event and
            // subscription. Errors are read from the Error property instead.
            if (!myResult.IsCompleted)
                myResult.AsyncWaitHandle.WaitOne();
            // Disposing closes the wait handle and clears the callback, so the result cannot be
            // waited on after EndInvoke.
            myResult.Dispose();
        }

        /// <summary>
        /// Acts only while the worker is Running or in WaitSleepJoin. Interrupt wakes a blocked
        /// worker with ThreadInterruptedException, and the flag makes the next CheckAborting throw
        /// even if the worker is not blocked; either way the exception ends up in Error.
        /// </summary>
        public void Abort()
        {
            Thread thread = _workerThread;
            if (thread != null)
            {
                ThreadState state = thread.ThreadState;
                if (state == ThreadState.Running || state == ThreadState.WaitSleepJoin)
                {
                    _aborting = true;
                    _workerThread.Interrupt();
                }
            }
        }

        // Methods which are not safe but valid ones

        /// <summary>
        /// This method guarantees call of OnFinished() at last. This method can be called
        /// by thread pool or common thread.
        /// </summary>
        /// <param name="par"></param>
        private void CheckedStart(object par)
        {
            Error = null;
            try
            {
                // The parameter is typed object so this method fits ParameterizedThreadStart for
                // BeginInvoke's thread; Invoke passes the context directly.
                ClientContext ctx = (ClientContext) par;
                ProcessInternal(ctx);
            }
            catch (Exception exc)
            {
                // Failures, including an abort, are stored in Error instead of propagating, so
                // OnFinished is always reached. Error is cleared at the start of every run.
                Error = exc;
            }
            finally
            {
                // Cleared before Finished is raised, so a Finished handler or async callback may
                // start the next run.
                IsAsyncProcessing = false;
                OnFinished(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Works in three phases (build the requests, execute them in one call, distribute the
        /// results), with an abort checkpoint before each step.
        /// </summary>
        private void ProcessInternal(ClientContext ctx)
        {
            var serverTasks = new List<B2BTask>(Tasks.Length);

            // Create server tasks
            for (int i = 0; i < Tasks.Length; ++i)
            {
                CheckAborting();
                // Tasks that already carry an Error, for example from an earlier run, are skipped
                // here and must be skipped by the identical test in the fill loop.
                if (Tasks[i] != null && Tasks[i].Error == null)
                    serverTasks.Add(Tasks[i].CreateServerTask());
            }

            CheckAborting();
            // All requests go out in a single ExecuteTasks call, and the call is skipped entirely
            // when no task qualifies.
            if (serverTasks.Count > 0)
                ctx.ExecuteTasks(serverTasks.ToArray());

            // Fill server tasks
            for (int i = 0, j = 0; i < Tasks.Length; ++i)
            {
                CheckAborting();
                // j advances only for tasks that got a server task, so both loops must select the
                // same tasks in the same order. Example: Tasks = [A, B with Error, C] gives
                // serverTasks = [a, c]; A receives a at j=0, B is skipped, and C receives c at
                // j=1.
                if (Tasks[i] != null && Tasks[i].Error == null)
                    Tasks[i].SetResult(serverTasks[j++]);
            }
        }

        private void CheckAborting()
        {
            // Throws the same exception type that Interrupt causes, so both abort routes look the
            // same in Error.
            if (_aborting)
                throw new ThreadInterruptedException();
        }

        #endregion // Process methods and functions
    }
}
