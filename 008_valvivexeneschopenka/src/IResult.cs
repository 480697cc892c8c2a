namespace valvivex.eneschopenka
{
    /// <summary>
    /// Výsledek transakce zapisovatelný do XML.
    /// </summary>
    public interface IResult : IInterubleResult
    {
        void ToXml(string elementName, System.Xml.XmlWriter w);
    }
}
