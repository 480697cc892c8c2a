using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Výsledek volání, zapisovatelný do XML
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IResult : IInterubleResult
    {
        void ToXml(string elementName, XmlWriter w);
    }
}
