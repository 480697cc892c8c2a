// Stand-in for the vendor's certificate UI and repository factories (valvivex.lib.Certificates: IValvivexCertificateUI2,
// ICertificateRepositoryFactory, ICertificateRepositoryFactory2) that the host provides to the modules. The repositories
// are Mono's CurrentUser\My store (CertificateRepository); instead of a dialog it picks, with no window, the first
// certificate that the selector admits (CertificateSelector), or none.
using System;
using System.Linq;
using System.Xml;
using valvivex.lib.Certificates;

namespace HostServices
{
    public class CertificateUI : IValvivexCertificateUI2, ICertificateRepositoryFactory, ICertificateRepositoryFactory2
    {
        public ICertificateRepository Create(int dlgOwner, ICertificateRepositoryFactoryCore core) =>
            new CertificateRepository("Server " + core?.ServerName + ":" + core?.ServerPort);

        public ICertificateRepository CreateLocalCertificateRepository(int dlgOwner, string repositoryName) => new CertificateRepository(repositoryName);

        /// <summary>The default selection: a certificate with its private key, valid now.</summary>
        public ICertificateSelector CreateCertificateSelector() => new CertificateSelector(null);

        /// <summary>A selection from &lt;any root&gt;&lt;Property&gt;text&lt;/Property&gt;...: each named descriptor property contains the text.</summary>
        public ICertificateSelector LoadCertificateSelector(string selectorXml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(selectorXml);
            return new CertificateSelector(doc.DocumentElement);
        }

        public ICertificateDescriptor SelectCertificateFromRepository(IntPtr dlgOwner, string message, ICertificateSelector selector, ICertificateRepository repository, string caption) =>
            repository.Certificates.FirstOrDefault(selector.IsAdmitted);
    }
}
