using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace EDokument.Tools
{
    /// <summary>
    /// Logovat pomocí Trace
    /// TraceHelper.WriteLine(this, "+", "Load", "path ...");
    /// </summary>
    public static class TraceHelper
    {
        /// <summary>
        /// Tracing is on unless the "eDokument" switch is set otherwise in the application
        /// configuration.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch("eDokument", "Protokoluje eDokument", "1");

        #region Methods

        /// <summary>
        /// Write to trace with better ordering.
        /// </summary>
        /// <param name="holder"></param>
        /// <param name="sign"></param>
        /// <param name="message"></param>
        public static void WriteLine(object holder, string sign, string message)
        {
            WriteLine(holder, sign, message, "");
        }

        /// <summary>
        /// Write to trace with better ordering.
        /// </summary>
        /// <param name="holder"></param>
        /// <param name="sign"></param>
        /// <param name="message"></param>
        /// <param name="data"></param>
        public static void WriteLine(object holder, string sign, string message, string data )
        {
            // Any failure while formatting or writing the trace is swallowed so logging can never
            // stop the caller.
            try
            {
                if (ssIntf.Enabled)
                {
                    StringBuilder info = new StringBuilder();
                    info.Append("[eDokument]");
                    info.Append("|");
                    string data1 = holder.GetType().ToString();
                    // Keeps only the short type name, e.g. "EDokument.Tools.EDokumentSQL" becomes
                    // "EDokumentSQL". A nested type keeps its "+" part, e.g. "Outer+Inner".
                    string[] parts = holder.GetType().ToString().Split('.');
                    if (parts.Length > 0)
                    {
                        data1 = parts[parts.Length - 1];
                    }
                    info.Append(data1);
                    info.Append("|");
                    info.Append(DateTime.Now.ToString("s"));
                    info.Append("|");
                    // sign and message are joined without a separator, giving entries such as
                    // "+Open" and "-Open" for entry and exit.
                    info.Append(sign);
                    info.Append(message);
                    if (!string.IsNullOrEmpty(data))
                    {
                        info.Append("|");
                        info.Append(data);
                    }

                    Trace.WriteLine(info.ToString());
                }
            }
            catch
            {
                //nechccem ovlivnit chod programu kvuli logovani
            }
        }


        /// <summary>
        /// Zaloguj hlasku a vyjimku do trace
        /// </summary>
        /// <param name="holder">objekt ... this</param>
        /// <param name="sign">znamenko</param>
        /// <param name="message">zprava</param>
        /// <param name="e">provnaka vyjimka</param>
        public static void WriteLine(object holder, string sign, string message, Exception e)
        {
            try
            {
                // A null exception still writes a line, so the call site shows up in the trace.
                if (e == null)
                {
                    WriteLine(holder, sign, message, "Není předána exception");
                }
                else
                {
                    StringBuilder info = new StringBuilder();

                    //hlavincka
                    info.Append(e.GetType().FullName);
                    info.Append("|");
                    info.Append(e.Message);
                    info.Append("|");

                    //radky ...
                    if (e.StackTrace != null)
                    {
                        info.Append(e.StackTrace.Trim());
                    }

                    WriteLine(holder, sign, message, info.ToString());

                    if (e.InnerException != null)
                    {
                        // Recurses down the inner-exception chain, each level logged as its own
                        // line with "|InnerException" appended to the message again.
                        WriteLine(holder, sign, message + "|InnerException", e.InnerException);
                    }
                }
            }
            catch
            {
                //nechccem ovlivnit chod programu kvuli logovani
            }
        }


        /// <summary>
        /// Zapis ve zvlastnim formatu. Zapisuj i do data2
        /// </summary>
        /// <param name="holder"></param>
        /// <param name="sign"></param>
        /// <param name="message"></param>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        public static void WriteLine(object holder, string sign, string message, string data1, Stream data2)
        {
            try
            {
                string data2string = "";

                // The stream must be seekable. It is rewound both before and after reading, so the
                // caller gets it back at position 0 regardless of where it was.
                data2.Seek(0, SeekOrigin.Begin);
                byte[] buffer = new byte[data2.Length];

                //zalogovat tolik dat, kam se vejde ...
                if (data2.Length >= Int32.MaxValue)
                {
                    data2string = "Neumím zalogovat dlouhý stream.";
                }
                else
                {
                    // A single Read may return fewer bytes than requested; the remainder of the
                    // buffer stays zero and is decoded as such.
                    data2.Read(buffer, 0, (Int32)data2.Length);
                    // The content is decoded as UTF-8 whatever it holds, so binary data appears
                    // garbled in the trace.
                    data2string = Encoding.UTF8.GetString(buffer);
                }
                data2.Seek(0, SeekOrigin.Begin);   

                if (!string.IsNullOrEmpty(data1))
                {
                    StringBuilder info = new StringBuilder();
                    info.Append(data1);
                    info.Append("|");
                    info.Append(data2string);

                    WriteLine(holder, sign, message, info.ToString());
                }
                else
                {
                    WriteLine(holder, sign, message, data2string);
                }
            }
            catch
            {
                //nechccem ovlivnit chod programu kvuli logovani
            }
        }

        #endregion
    }
}
