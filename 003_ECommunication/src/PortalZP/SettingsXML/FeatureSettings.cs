/*
 * Serializable settings nodes that identify a signing certificate by issuer and serial number, and
 * a trusted HTTPS certificate by digest.
 */
namespace ECommunication.PortalZP.SettingsXML
{
  using System;
  using System.Collections.Concurrent;
  using System.Xml.Serialization;
  using System.Security.Cryptography.X509Certificates;

  [Serializable()]
  [XmlRoot("SigningCertificate", Namespace="", IsNullable = false)]
  public class XmlSigningCertificate
  {
    [XmlAttribute()]
    public string Issuer { get; set; }

    [XmlAttribute()]
    public string SerialNumber { get; set; }

    [XmlIgnore()]
    internal bool IsEmpty
    {
      // A node counts as empty only when both Issuer and SerialNumber are null or empty; one set
      // value makes it non-empty.
      get { return string.IsNullOrEmpty(Issuer) && string.IsNullOrEmpty(SerialNumber); }
    }

    internal void ClearEmptyNodes()
    {
    }
  }

  [Serializable()]
  [XmlRoot("TrustedHttpsCertificate", Namespace="", IsNullable = false)]
  public class XmlTrustedHttpsCertificate
  {
    [XmlAttribute()]
    public string Digest { get; set; }

    [XmlIgnore()]
    internal bool IsEmpty
    {
      get { return string.IsNullOrEmpty(Digest); }
    }

    internal void ClearEmptyNodes()
    {
    }
  }
}
