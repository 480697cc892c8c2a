/*
 * State shared across threads: a lock object, a termination flag, and a queue of parameterless
 * abort callbacks.
 */
namespace valvivex.eneschopenka
{
    using System.Collections.Generic;

    public class Synchronizer
    {
        public readonly object SyncRoot = new object();
        public bool Terminated;
        public readonly Queue<AbortMethod> abortGroup = new Queue<AbortMethod>();

        public delegate void AbortMethod();
    }
}
