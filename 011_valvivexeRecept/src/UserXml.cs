/*
 * Holds the user settings as an XmlDocument loaded from a string or a stream with no XmlResolver,
 * and answers XPath lookups for User. ToXml writes the document for logging, replacing the
 * password, PIN and SUKL token with text that states only whether each was filled.
 */
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eRecept
{
  [ComVisible(false)]
  public class UserXml
  {
    private XmlDocument xmlUser;

    public UserXml(string xmlUser)
    {
      this.xmlUser = new XmlDocument();
      this.xmlUser.XmlResolver = null;
      this.xmlUser.LoadXml(xmlUser);
    }

    public UserXml(System.IO.Stream xmlUser)
    {
      this.xmlUser = new XmlDocument();
      this.xmlUser.XmlResolver = null;
      this.xmlUser.Load(xmlUser);
    }

    public XmlNode SelectSingleNode(string nodeName) => this.xmlUser.SelectSingleNode(nodeName);

    public void ToXml(string elementName, XmlWriter w)
    {
      // The masking is done on a copy made by saving and reloading, so the held document keeps the
      // real values for later lookups.
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
      {
        using (XmlWriter w1 = XmlWriter.Create((System.IO.Stream) memoryStream))
          this.xmlUser.Save(w1);
        memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
        using (XmlReader reader = XmlReader.Create((System.IO.Stream) memoryStream))
          doc.Load(reader);
      }
      // The password, PIN and token are replaced by text saying only whether they were filled, so their
      // values never reach the log.
      XmlNode xmlNode1 = doc.SelectSingleNode("Uzivatel/HesloLekare");
      if (xmlNode1 != null)
      {
        if (string.IsNullOrEmpty(xmlNode1.InnerText))
          xmlNode1.InnerText = "Je prazdne.";
        else
          xmlNode1.InnerText = "Je zadane, ale nevypisuje se.";
      }
      XmlNode xmlNode2 = doc.SelectSingleNode("Uzivatel/OsobniCertifikat/Pin");
      if (xmlNode2 != null)
      {
        if (string.IsNullOrEmpty(xmlNode2.InnerText))
          xmlNode2.InnerText = "Je prazdny.";
        else
          xmlNode2.InnerText = "Je zadany, ale nevypisuje se.";
      }
      // HesloLekare and Pin are masked only at their fixed path and only at the first match.
      // SuklToken elements, by contrast, are masked wherever they appear.
      foreach (XmlNode xmlNode3 in doc.SelectNodes("//SuklToken"))
      {
        if (string.IsNullOrEmpty(xmlNode3.InnerText))
          xmlNode3.InnerText = "Je prazdny.";
        else
          xmlNode3.InnerText = "Je zadany, ale nevypisuje se.";
      }
      // Only the root element is written, wrapped in elementName.
      w.WriteStartElement(elementName);
      doc.DocumentElement.WriteTo(w);
      w.WriteEndElement();
    }
  }
}
