/*
 * Traces a method's name and arguments when created and its Result when disposed, so it belongs in
 * a using block that sets Result before the block ends.
 */
namespace valvivex.eneschopenka
{
    using System;
    using System.Text;

    public class MethodLogger<R> : IDisposable
    {
        public R Result;

        private readonly string methodName;
        private readonly object[] inParams;

        public MethodLogger(string methodName, object[] inParams)
        {
            this.methodName = methodName;
            this.inParams = inParams;

            this.methodName = methodName;
            StringBuilder messageParams = new StringBuilder();

            foreach (object inParam in inParams)
            {
                // Each argument is prefixed with a bar: arguments 5 and "a" give "|5|a". A null
                // array makes foreach throw.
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
