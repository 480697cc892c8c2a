namespace EDokument.SafePDF
{
    /// <summary>
    /// Klient časového razítka pro podpis (iTextSharp ITsaClient).
    /// </summary>
    internal interface ITSAClient : iTextSharp.text.pdf.ITsaClient
    {
    }
}
