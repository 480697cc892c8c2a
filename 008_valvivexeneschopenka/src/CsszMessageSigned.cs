namespace valvivex.eneschopenka
{
    using System.Xml;

    /// <summary>
    /// Zpráva pro ČSSZ připravená k odeslání: obsah komprimovaný a zašifrovaný pro ČSSZ (Data) a podpis obsahu (Signature).
    /// </summary>
    public class CsszMessageSigned
    {
        public readonly byte[] Data;
        public readonly byte[] Signature;

        public CsszMessageSigned(byte[] data, byte[] signature)
        {
            Data = data;
            Signature = signature;
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            CsszToolbox.ByteArrayToXml(w, "Data", Data);
            CsszToolbox.ByteArrayToXml(w, "Signature", Signature);
            w.WriteEndElement();
        }
    }
}
