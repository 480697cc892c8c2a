namespace valvivex.eneschopenka
{
    /// <summary>
    /// Vstupní parametry transakce zapisované do výsledku.
    /// </summary>
    public interface IParams
    {
        void ToXml(string elementName, System.Xml.XmlWriter w);
    }
}
