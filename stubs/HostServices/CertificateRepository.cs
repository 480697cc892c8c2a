// Stand-in for the host's certificate repositories (valvivex.lib.Certificates.ICertificateRepository): every kind is
// the current user's personal store (CurrentUser\My), read when asked.
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib.Certificates;

namespace HostServices
{
    public class CertificateRepository : ICertificateRepository
    {
        public CertificateRepository(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IEnumerable<ICertificateDescriptor> Certificates
        {
            get
            {
                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                try
                {
                    return store.Certificates.Cast<X509Certificate2>().Select(c => new CertificateDescriptor(c)).ToList();
                }
                finally
                {
                    store.Close();
                }
            }
        }
    }
}
