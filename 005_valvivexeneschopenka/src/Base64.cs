/*
 * Thin helpers that convert between text and Base64, with UTF-8 as the byte encoding in both
 * directions.
 */
using System;
using System.Text;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Base64
    {
        public static string Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>
        /// Input that is not valid Base64 makes Convert.FromBase64String throw FormatException
        /// before any decoding happens.
        /// </summary>
        public static string Decode(string base64EncodedData)
        {
            var base64discontString = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64discontString);
        }
    }
}
