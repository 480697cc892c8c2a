/*
 * Writes one Trace line per call, naming the calling method taken one stack frame up. Method and
 * Result bracket a call, while Warning and Exception record problems, and all of them funnel into
 * Write, which drops the line when the switch is off unless an exception is attached.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.interaction.Tools;

namespace valvivex.interaction.logger
{
    /// <summary>
    /// Log of the module through Trace (switch "interactionlogger", off by default). The
    /// ...AndTrace methods also write a +/- line through TraceHelper, and exceptions always reach
    /// Trace.
    /// </summary>
    [ComVisible(false)]
    public static class Logger
    {
        private static BooleanSwitch ssLog = new BooleanSwitch("interactionlogger", "Log modulu valvivex.interaction", "0");

        /// <summary>
        /// StackFrame(1) is the caller of this helper, so each public entry point takes the frame
        /// itself; adding another wrapper layer in between would log the wrapper's name instead.
        /// </summary>
        public static void Method(params LoggerParams[] inParams) => Write("Method", new StackFrame(1).GetMethod(), null, inParams);

        public static void Result(params LoggerParams[] inParams) => Write("Result", new StackFrame(1).GetMethod(), null, inParams);

        public static void MethodAndTrace(params LoggerParams[] inParams)
        {
            MethodBase method = new StackFrame(1).GetMethod();
            Write("Method", method, null, inParams);
            TraceHelper.Loguj(null, "+", Name(method));
        }

        public static void ResultAndTrace(params LoggerParams[] inParams)
        {
            MethodBase method = new StackFrame(1).GetMethod();
            Write("Result", method, null, inParams);
            TraceHelper.Loguj(null, "-", Name(method));
        }

        public static void Warning(string message) => Write("Warning", new StackFrame(1).GetMethod(), null, new[] { new LoggerParams("Message", message) });

        /// <summary>
        /// Logs the exception; shows it in a message box when showError and Globals.showErrorRequested are both set.
        /// </summary>
        public static void Exception(Exception exc, bool showError, params LoggerParams[] inParams)
        {
            Write("Exception", new StackFrame(1).GetMethod(), exc, inParams);
            if (showError && Globals.showErrorRequested)
            {
                // Only the message text is shown; the type and stack trace go to the log line
                // written just before.
                MessageBox.Show(exc.Message, "Lékové interakce online", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Dots are stripped so a constructor reads as Type.ctor rather than Type..ctor.
        /// </summary>
        private static string Name(MethodBase method) => method == null ? "???" : method.DeclaringType?.Name + "." + method.Name.Replace(".", "");

        private static void Write(string methodType, MethodBase method, Exception exc, LoggerParams[] inParams)
        {
            if (!ssLog.Enabled && exc == null)
                return;

            string prefix = string.Format("[valvivex.interaction {0}]|{1}|{2}|{3}", Globals.GetVersion(), DateTime.Now.ToString("yyyyMMdd HH:mm:ss.ffff"), methodType, Name(method));
            // Each parameter becomes |name: >>value<<, null entries are skipped, a null value
            // prints as null, and newlines are removed to keep one line; LoggerParams("Id", 5)
            // gives |Id: >>5<<.
            string line = prefix + string.Concat((inParams ?? new LoggerParams[0]).Where(p => p != null).Select(p => string.Format("|{0}: >>{1}<<", p.name, p.value?.ToString().Replace(Environment.NewLine, "") ?? "null")));
            if (exc != null)
            {
                // The stack trace is flattened to one line by replacing newlines with spaces.
                line += "|" + exc.GetType() + "|" + exc.Message + "|" + exc.StackTrace?.Trim().Replace(Environment.NewLine, " ");
            }
            Trace.WriteLine(line);
        }
    }
}
