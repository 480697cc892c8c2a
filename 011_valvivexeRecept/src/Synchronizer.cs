/*
 * Holds state that threads share: a lock object, a queue of abort callbacks and a termination
 * flag. Queue<T> does no locking of its own.
 */
using System.Collections.Generic;

namespace valvivex.eRecept
{
    /// <summary>
    /// Synchronizer pro vlakna
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Synchronizer
    {
        public delegate void AbortMethod();
        public readonly object SyncRoot = new object();
        public readonly Queue<AbortMethod> abortGroup = new Queue<AbortMethod>();
        public bool Terminated;

        public Synchronizer()
        {
        }
    }
}
