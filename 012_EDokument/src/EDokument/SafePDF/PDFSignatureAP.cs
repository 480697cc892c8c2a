namespace EDokument.SafePDF
{
    /// <summary>
    /// Vzhled a vlastnosti podpisu v PDF.
    /// </summary>
    internal class PDFSignatureAP
    {
        internal string SigReason;
        internal string SigContact;
        internal string SigLocation;
        internal bool Visible;
        /// <summary>0 běžný podpis, 1-3 certifikační úroveň.</summary>
        internal int CertLevel;
        /// <summary>Nepřipojovat podpis k dřívějším (přepsat dokument).</summary>
        internal bool DisableMulti;
        internal int Page = 1;
        internal string CustomText;
        internal float SigX;
        internal float SigY;
        internal float SigW;
        internal float SigH;
    }
}
