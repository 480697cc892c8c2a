/*
 * Thread-safe registry of running asynchronous operations keyed by string cookies. One lock object
 * guards the dictionary. Push generates a fresh cookie and stores the operation under it, while
 * Add stores it under a cookie the caller chooses. Pop returns and removes an entry in one locked
 * step. SyncRoot is exposed so callers can hold the same lock across several calls.
 */
namespace ECommunication.EKontrol
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;

    internal class RunningOperationList
    {
        private object _syncObj = new object();
        private Dictionary<string, RunningOperation> _dict = new Dictionary<string, RunningOperation>();

        public object SyncRoot { get { return _syncObj; } }

        // synchronized
        public string[] AllCookies
        {
            get
            {
                lock (SyncRoot)
                {
                    // Returns a copy of the keys taken under the lock, so callers can enumerate it
                    // while other threads change the list.
                    string[] tmp = new string[_dict.Keys.Count];
                    _dict.Keys.CopyTo(tmp, 0);
                    return tmp;
                }
            }
        }

        private volatile int _lastCookie; // synchronized

        public string GetNextCookie()
        {
            // Interlocked makes the counter atomic without the lock, giving "1", "2" and so on
            // with invariant digits. Past int.MaxValue it wraps, so the next cookie is
            // "-2147483648".
            return Interlocked.Increment(ref _lastCookie).ToString(NumberFormatInfo.InvariantInfo);
        }

        // synchronized
        public void Add(string cookie, RunningOperation th)
        {
            if (string.IsNullOrEmpty(cookie))
                throw new ArgumentNullException("cookie");

            if (th == null)
                throw new ArgumentNullException("th");

            lock (SyncRoot)
            {
                // Dictionary.Add throws ArgumentException on a duplicate cookie, for example one
                // already issued by Push.
                this._dict.Add(cookie, th);
            }
        }

        // synchronized
        public string Push(RunningOperation th)
        {
            if (th == null)
                throw new ArgumentNullException("th");

            lock (SyncRoot)
            {
                string cookie = GetNextCookie();
                _dict.Add(cookie, th);
                return cookie;
            }
        }

        // synchronized
        public RunningOperation Peek(string cookie)
        {
            if (string.IsNullOrEmpty(cookie))
                throw new ArgumentNullException("cookie");

            lock (SyncRoot)
            {
                RunningOperation res;
                if (this._dict.TryGetValue(cookie, out res)) return res;
            }
            return null;
        }

        // synchronized
        public RunningOperation Pop(string cookie)
        {
            if (string.IsNullOrEmpty(cookie))
                throw new ArgumentNullException("cookie");

            RunningOperation res = null;
            lock (SyncRoot)
            {
                // Calling Peek re-enters SyncRoot, which Monitor allows on the same thread.
                // Holding the lock across both Peek and Remove stops two threads from popping the
                // same operation.
                res = Peek(cookie);
                if (res != null) this._dict.Remove(cookie);
            }
            return res;
        }

        // synchronized
        public bool IsValidCookie(string asyncCookie)
        {
            // Unlike the other members, a null or empty cookie yields false here instead of an
            // exception.
            if (string.IsNullOrEmpty(asyncCookie))
                return false;

            lock (SyncRoot)
            {
                return this._dict.ContainsKey(asyncCookie);
            }
        }

        // synchronized
        public bool Remove(string cookie)
        {
            if (string.IsNullOrEmpty(cookie))
                throw new ArgumentNullException("cookie");

            lock (SyncRoot)
            {
                return _dict.Remove(cookie);
            }
        }
    }
}
