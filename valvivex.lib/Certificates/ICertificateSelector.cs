namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Podmínka výběru certifikátu
    /// </summary>
    public interface ICertificateSelector
    {
        bool IsMatch(ICertificateDescriptor certificate);
    }
}
