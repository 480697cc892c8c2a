namespace VALVIVEX.Tools.Certificates
{
    /// <summary>
    /// Údaje, podle kterých se certifikát vyhledá v úložišti
    /// </summary>
    public interface ICertificateInfo
    {
        string Issuer { get; }
        string SerialNumber { get; }
    }
}
