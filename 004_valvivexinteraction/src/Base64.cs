using System;
using System.Text;

namespace valvivex.interaction
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Base64
    {
        /// <summary>
        /// Text is encoded as UTF-8 first, so "é" becomes two bytes and encodes to "w6k=".
        /// </summary>
        public static string Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }
    }
}
