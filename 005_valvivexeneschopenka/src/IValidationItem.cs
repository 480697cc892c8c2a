/*
 * Contract for one validation finding that writes itself into an XmlWriter under a caller-chosen
 * element name.
 */
using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Jedno zjištění validace
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IValidationItem
    {
        void ToXml(string elementName, XmlWriter w);
    }
}
