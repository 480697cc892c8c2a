/*
 * Traces a method call: the constructor writes the method name with its parameters joined as
 * |p1|p2, and Dispose writes Result, so a caller sets Result inside the using block before it
 * ends.
 */
namespace valvivex.eRecept
{
    using System;
    using System.Text;

    /// <summary>
    /// Protokoluje volání metody s parametry a při Dispose její výsledek.
    /// </summary>
    public class MethodLogger<R> : IDisposable
    {
        public R Result;

        private readonly string methodName;

        public MethodLogger(string methodName, object[] inParams)
        {
            this.methodName = methodName;
            StringBuilder messageParams = new StringBuilder();

            foreach (object inParam in inParams)
            {
                // Each parameter gets a leading '|' and a null formats as empty, so (1, null)
                // gives "|1|".
                messageParams.AppendFormat("|{0}", inParam);
            }

            TraceHelper.WriteLine(this, "methodLogger", methodName, messageParams.ToString());
        }

        public void Dispose()
        {
            TraceHelper.WriteLine(this, "Dispose", methodName, Result == null ? "null" : Result.ToString());
        }
    }
}
