using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Vstupní parametry volání, zapisované do výsledku
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IParams
    {
        void ToXml(string elementName, XmlWriter w);
    }
}
