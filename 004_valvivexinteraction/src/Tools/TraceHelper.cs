using System;
using System.Diagnostics;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Pomocná třída pro logování přes Trace (přepínač "interaction", výchozí vypnuto).
    /// </summary>
    public static class TraceHelper
    {
        private static BooleanSwitch ssIntf = new BooleanSwitch("interaction", "Protokoluje valvivex.interaction", "0");

        /// <summary>
        /// Řádek [interaction]|typ|čas|sign+message
        /// </summary>
        public static void Loguj(object holder, string sign, string message)
        {
            if (ssIntf.Enabled)
            {
                Trace.WriteLine(string.Format("[interaction]|{0}|{1}|{2}{3}", holder?.GetType().ToString() ?? "???", DateTime.Now.ToString("s"), sign, message));
            }
        }
    }
}
