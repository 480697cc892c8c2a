using System.Collections.Generic;

namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Úložiště certifikátů, ze kterého se vybírá
    /// </summary>
    public interface ICertificateRepository
    {
        IEnumerable<ICertificateDescriptor> GetCertificates();
    }
}
