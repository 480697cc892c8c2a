using System;
using System.IO;
using System.Xml.Serialization;
using EDokument.Tools.Certifikaty;

namespace EDokument.Configuration.XML
{
    /// <summary>
    /// Konfigurace podepisování, jak ji hostitel ukládá a předává (ConfigXML, ConfigGet, ConfigSet).
    /// </summary>
    [XmlRoot("configuration")]
    public class XmlConfiguration
    {
        public XmlSigningCertificate SigningCertificate = new XmlSigningCertificate();
        public XmlTimeStamp TimeStamp = new XmlTimeStamp();
        public XmlSignatureAppearance SignatureAppearance = new XmlSignatureAppearance();
        public XmlWeb Web = new XmlWeb();
        public XmlWareHouse WareHouse = new XmlWareHouse();
    }

    /// <summary>
    /// Podepisovací certifikát a kontroly při podpisu.
    /// </summary>
    public class XmlSigningCertificate
    {
        public CertificateInfo CertificateInfo = new CertificateInfo();
        /// <summary>Podepisovat s časovým razítkem, když volající nechá volbu na konfiguraci.</summary>
        public bool Tsa = false;
        /// <summary>Kontrolovat a přikládat seznamy odvolaných certifikátů.</summary>
        public bool Crl = true;
        /// <summary>Přikládat odpověď OCSP.</summary>
        public bool Ocsp = false;
        /// <summary>Podepisovat vždy s SHA1.</summary>
        public bool PresetSHA1 = false;
    }

    /// <summary>
    /// Časové razítko: vlastní TSA (Url, Login, Password) nebo VALVIVEX QTS a jeho aktivace.
    /// </summary>
    public class XmlTimeStamp
    {
        public string Url = "";
        public string Login = "";
        public string Password = "";
        public bool ValvivexQts = false;
        public string ValvivexQtsSubject = "";
        public string ValvivexQtsSubjectSN = "";
        public string LicenseKeyQTS = "";
        public string SapID = "";
    }

    /// <summary>
    /// Vzhled a umístění podpisu na první stránce (body).
    /// </summary>
    public class XmlSignatureAppearance
    {
        public string Reason = "";
        public string Contact = "";
        public string Location = "";
        public bool Visible = false;
        public bool Certification = false;
        public float PosX = 36;
        public float PosY = 36;
        public float Width = 200;
        public float Height = 50;
    }

    /// <summary>
    /// Stahování CRL: platnost kopie na disku a časový limit (sekundy).
    /// </summary>
    public class XmlWeb
    {
        public int CacheInterval = 3600;
        public int RequestTimeout = 30;
    }

    /// <summary>
    /// Úložiště podepsaných dokumentů: kořen a členění (DAY po dnech, jinak po měsících).
    /// </summary>
    public class XmlWareHouse
    {
        public string AbsolutePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "eDokument");
        public string FolderTree = "MONTH";
    }
}
