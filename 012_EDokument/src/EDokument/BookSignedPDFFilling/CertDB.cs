namespace EDokument.BookSignedPDFFilling
{
    /// <summary>
    /// Řádek tabulky certificate registru: otisk a soubor CRL vydavatele.
    /// </summary>
    internal class CertDB
    {
        internal string Guid;
        internal string Thumbprint;
        internal string IssuerCN;
        internal string SubCN;
        internal string CrlFileName;
    }
}
