namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Podmínky výběru certifikátu
    /// </summary>
    public interface ICertificateSelector
    {
        bool IsAdmitted(ICertificateDescriptor certificate);
    }
}
