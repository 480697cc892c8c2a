/*
 * Reads the user settings document into read-only fields and rejects incomplete input with
 * ApplicationException. SWNazev, ServerID and IDLekare are required. SSL certificate details are
 * optional and gathered into one CertificateInfo created on first use. When a SuklToken is
 * present, the password and personal certificate are not read; otherwise the password is required,
 * and so is a personal certificate for every function except NactiLekovyZaznamCU and
 * ZrusitPredpisCU.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eRecept
{
  [ComVisible(false)]
  public class User
  {
    public readonly string SWNazev;
    public readonly ServerID ServerID;
    public readonly CertificateInfo SslClientCertificate;
    public readonly string IDLekare;
    public readonly string HesloLekare;
    public readonly CertificateInfo UserCertificate;
    public readonly string VerzeRozhrani;
    public readonly string SuklToken;

    public User(UserXml xmlUser, SuklApi funcId, IServerIDInitializeDoc initializeXml)
    {
      XmlNode xmlNode = xmlUser.SelectSingleNode("Uzivatel/SWNazev");
      if (xmlNode == null)
        throw new System.ApplicationException("Chybí element Uzivatel/SWNazev");
      // A present but empty element has no FirstChild, so the missing and empty cases are reported
      // separately, each with its own message.
      if (xmlNode.FirstChild == null)
        throw new System.ApplicationException("Není naplněn element Uzivatel/SWNazev");
      this.SWNazev = xmlNode.FirstChild.Value;
      xmlNode = xmlUser.SelectSingleNode("Uzivatel/ServerID");
      if (xmlNode == null)
        throw new System.ApplicationException("Chybí element Uzivatel/ServerID");
      if (xmlNode.FirstChild == null)
        throw new System.ApplicationException("Není naplněn element Uzivatel/ServerID");
      // int.Parse throws FormatException for non-numeric text, so such input fails here before the
      // range check.
      int serverId = int.Parse(xmlNode.FirstChild.Value);
      // Only the six values listed in the message are accepted; for example, 2 is rejected.
      if (serverId != 0 && serverId != 1 && serverId != 3 && serverId != -1 && serverId != -2 && serverId != -3)
        throw new System.ApplicationException("Povolené hodnoty elementu Uzivatel/ServerID jsou 0 = ssl, 1 = vpn, 3 = cgmserver, -1 = test sll, -2 = test vpn, -3 = test cgmserver.");
      xmlNode = xmlUser.SelectSingleNode("Uzivatel/SSLCertifikat/Hash");
      // Empty values are skipped like missing ones; the CertificateInfo is created only when some
      // field is filled.
      if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
      {
        if (this.SslClientCertificate == null)
          this.SslClientCertificate = new CertificateInfo();
        this.SslClientCertificate.HashString = xmlNode.FirstChild.Value;
      }
      // ServerID is built after the hash is read but before Issuer and SerialNumber. Of the SSL
      // certificate details it therefore receives only the hash string, or null when none was
      // given.
      this.ServerID = new ServerID(serverId, initializeXml, this.SslClientCertificate != null ? this.SslClientCertificate.HashString : (string) null);
      xmlNode = xmlUser.SelectSingleNode("Uzivatel/SSLCertifikat/Issuer");
      if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
      {
        if (this.SslClientCertificate == null)
          this.SslClientCertificate = new CertificateInfo();
        this.SslClientCertificate.Issuer = xmlNode.FirstChild.Value;
      }
      xmlNode = xmlUser.SelectSingleNode("Uzivatel/SSLCertifikat/SerialNumber");
      if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
      {
        if (this.SslClientCertificate == null)
          this.SslClientCertificate = new CertificateInfo();
        this.SslClientCertificate.SerialNumber = xmlNode.FirstChild.Value;
      }
      xmlNode = xmlUser.SelectSingleNode("Uzivatel/IDLekare");
      if (xmlNode == null)
        throw new System.ApplicationException("Chybí element Uzivatel/IDLekare");
      if (xmlNode.FirstChild == null)
        throw new System.ApplicationException("Není naplněn element Uzivatel/IDLekare");
      this.IDLekare = xmlNode.FirstChild.Value;
      // The token is read through InnerText and may be null. An empty or missing token selects the
      // password branch below.
      this.SuklToken = xmlUser.SelectSingleNode("Uzivatel/OsobniCertifikat/SuklToken")?.InnerText;
      if (string.IsNullOrEmpty(this.SuklToken))
      {
        xmlNode = xmlUser.SelectSingleNode("Uzivatel/HesloLekare");
        if (xmlNode == null)
          throw new System.ApplicationException("Chybí element Uzivatel/HesloLekare");
        if (xmlNode.FirstChild == null)
          throw new System.ApplicationException("Není naplněn element Uzivatel/HesloLekare");
        this.HesloLekare = xmlNode.FirstChild.Value;
        xmlNode = xmlUser.SelectSingleNode("Uzivatel/OsobniCertifikat/Hash");
        if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
        {
          if (this.UserCertificate == null)
            this.UserCertificate = new CertificateInfo();
          this.UserCertificate.HashString = xmlNode.FirstChild.Value;
        }
        xmlNode = xmlUser.SelectSingleNode("Uzivatel/OsobniCertifikat/Issuer");
        if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
        {
          if (this.UserCertificate == null)
            this.UserCertificate = new CertificateInfo();
          this.UserCertificate.Issuer = xmlNode.FirstChild.Value;
        }
        xmlNode = xmlUser.SelectSingleNode("Uzivatel/OsobniCertifikat/SerialNumber");
        if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
        {
          if (this.UserCertificate == null)
            this.UserCertificate = new CertificateInfo();
          this.UserCertificate.SerialNumber = xmlNode.FirstChild.Value;
        }
        xmlNode = xmlUser.SelectSingleNode("Uzivatel/OsobniCertifikat/Pin");
        if (xmlNode != null && xmlNode.FirstChild != null && !string.IsNullOrEmpty(xmlNode.FirstChild.Value))
        {
          if (this.UserCertificate == null)
            this.UserCertificate = new CertificateInfo();
          this.UserCertificate.Pin = xmlNode.FirstChild.Value;
        }
        // The personal certificate counts as present when any one of hash, issuer, serial number
        // or PIN is filled.
        if (this.UserCertificate == null && funcId != SuklApi.NactiLekovyZaznamCU && funcId != SuklApi.ZrusitPredpisCU)
          throw new System.ApplicationException("Není vyplněn osobní certifikát pro podpis (Uzivatel/OsobniCertifikat).");
      }
      // VerzeRozhrani stays null when the element is missing.
      this.VerzeRozhrani = xmlUser.SelectSingleNode("Uzivatel/VerzeRozhrani")?.InnerText;
    }
  }
}
