using System;
using System.Diagnostics;

namespace valvivex.lib
{
    /// <summary>
    ///     Hlášení a protokolování výjimek modulů
    /// </summary>
    public partial class ValvivexContainer
    {
        /// <summary>
        ///     Ohlásí výjimku (zde do trasování, okno hostitel nemá) a zaprotokoluje ji
        /// </summary>
        public static void FailException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines = null, object dlgOwner = null)
        {
            Trace.WriteLine(string.Format("[{0}]!FailException|{1}|{2}", DateTime.Now.ToString("o"), detailMessage, ex?.Message));
            LogException(ex, detailMessage, sourceStack, trackLines);
        }

        /// <summary>
        ///     Zaprotokoluje výjimku s místem, kde nastala
        /// </summary>
        public static void LogException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines = null)
        {
            Trace.WriteLine(string.Format("[{0}]x{1}|{2}", DateTime.Now.ToString("o"), detailMessage, ex));
            if (trackLines != null)
                Trace.WriteLine(string.Join(Environment.NewLine, trackLines));
            if (sourceStack != null)
                Trace.WriteLine(sourceStack.ToString());
        }
    }
}
