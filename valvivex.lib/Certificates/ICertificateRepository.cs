/*
 * Named store that lists the descriptors of the certificates it holds.
 */
using System.Collections.Generic;

namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Úložiště certifikátů
    /// </summary>
    public interface ICertificateRepository
    {
        string Name { get; }

        IEnumerable<ICertificateDescriptor> Certificates { get; }
    }
}
