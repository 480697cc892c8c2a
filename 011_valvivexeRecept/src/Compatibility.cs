/*
 * Extension methods that let a Stream or an Exception call SuklToolbox.Copy and
 * SuklToolbox.ExceptionToXml directly, passing every argument through unchanged.
 */
using System;
using System.IO;
using System.Xml;
using valvivex.eRecept;

namespace valvivex.compatibility
{
    /// <summary>
    /// Rozšiřující metody nad SuklToolbox.
    /// </summary>
    public static class Compatibility
    {
        public static void Copy(this Stream source, Stream destination, byte[] buffer) => SuklToolbox.Copy(source, destination, buffer);

        public static void ExceptionToXml(this Exception exception, XmlWriter w) => SuklToolbox.ExceptionToXml(exception, w);
    }
}
