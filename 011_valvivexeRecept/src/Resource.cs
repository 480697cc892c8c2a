/*
 * Reads embedded resources by name under the valvivex.eRecept.Resources. prefix. Each XSLT
 * property reads its stream into a string again on every access, and loader builds a new Bitmap
 * each time.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace valvivex.eRecept
{
    /// <summary>
    /// Vložené prostředky modulu: šablony XSLT pro ZavolejXsl a obrázek okna WaitFrm.
    /// </summary>
    internal static class Resource
    {
        internal static string NactenyPredpisDoHtml => Text("NactenyPredpisDoHtml.xslt");

        internal static string OmezeneLatkyDoHtml => Text("OmezeneLatkyDoHtml.xslt");

        internal static string ZaznamyPacientaDoHtml => Text("ZaznamyPacientaDoHtml.xslt");

        internal static string OvereniPreskripceDoHtml => Text("OvereniPreskripceDoHtml.xslt");

        internal static Bitmap loader => new Bitmap(Stream("loader.png"));

        /// <summary>
        /// GetManifestResourceStream returns null for an unknown name, so a misspelt name fails in
        /// Text or in the Bitmap constructor.
        /// </summary>
        private static Stream Stream(string name) => Assembly.GetExecutingAssembly().GetManifestResourceStream("valvivex.eRecept.Resources." + name);

        private static string Text(string name)
        {
            using (var reader = new StreamReader(Stream(name)))
                return reader.ReadToEnd();
        }
    }
}
