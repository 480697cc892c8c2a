using System;

namespace valvivex.interaction.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UrlBuilder
    {
        /// <summary>
        /// Přidá parametr do query: "a" -> "a?name=value", "a?x=1" -> "a?x=1&amp;name=value"; hodnota je escapovaná.
        /// </summary>
        public static void AddParam(ref string url, string name, string value)
        {
            url += (url.Contains("?") ? "&" : "?") + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? string.Empty);
        }
    }
}
