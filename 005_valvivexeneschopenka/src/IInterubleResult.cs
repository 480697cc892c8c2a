using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Výsledek, který se zapisuje spolu se stavem komunikace (CsszResult)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IInterubleResult
    {
        bool IsSuccessful { get; }
        bool NeedFillFailMessage { get; }
        void ToXml(string elementName, XmlWriter w, CsszResult result);
    }
}
