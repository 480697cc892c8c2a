namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Údaje k vyhledání certifikátu v úložišti
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICertificateInfo
    {
        string Issuer { get; set; }
        string SerialNumber { get; set; }
        string HashString { get; set; }
        string Pin { get; set; }
    }
}
