/*
 * Keeps the last 100 completed trace lines in memory and lets callers enumerate them. Write
 * collects fragments in a pending buffer. WriteLine appends its message, stores the whole line in
 * a bounded queue and clears the buffer. Listeners compare equal by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace VALVIVEX.Tools
{
    /// <summary>
    /// Trace Listener that store trace on memory.
    /// </summary>
    public class BlackBoxTraceListener
        : TraceListener
        , System.Collections.IEnumerable
    {
        const int MAX_HISTORY_LENGTH = 100;
        Queue<string> traceHistory = new Queue<string>(MAX_HISTORY_LENGTH);
        StringBuilder pendingLine = new StringBuilder();
        object syncObj = new object();

        public BlackBoxTraceListener(string name)
            : base(name)
        {
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override void Write(string message)
        {
            this.pendingLine.Append(message);
        }

        public override void WriteLine(string message)
        {
            lock (syncObj)
            {
                // Dequeuing before enqueueing keeps at most 100 entries: at 100, the oldest goes
                // and the new line brings the count back to 100.
                if (traceHistory.Count >= MAX_HISTORY_LENGTH)
                {
                    traceHistory.Dequeue();
                }
                this.pendingLine.Append(message);
                traceHistory.Enqueue(pendingLine.ToString());
                // Resetting the length reuses the builder so the next line starts empty.
                this.pendingLine.Length = 0;
            }
        }


        public System.Collections.IEnumerator GetEnumerator()
        {
            return traceHistory.GetEnumerator();
        }

        public override bool Equals(object obj)
        {
            // Listeners with equal Name values are equal; any other case falls back to
            // base.Equals.
            return ((obj != null) && (obj is BlackBoxTraceListener) && (string.Equals(((BlackBoxTraceListener)obj).Name, this.Name)))
                || base.Equals(obj);
        }
    }
}
