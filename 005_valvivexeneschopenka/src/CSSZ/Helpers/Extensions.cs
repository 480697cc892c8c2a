using System;
using System.Xml;
using valvivex.eNeschopenka;

namespace CSSZ.Helpers.Extensions
{
    /// <summary>
    /// Rozšíření pro zápis výjimky do XML (zápis dělá CsszToolbox.ExceptionToXml)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ExceptionExtensions
    {
        public static void ExceptionToXml(this Exception exception, XmlWriter w)
        {
            CsszToolbox.ExceptionToXml(exception, w);
        }
    }
}
