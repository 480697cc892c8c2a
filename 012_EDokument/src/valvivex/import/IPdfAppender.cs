using iTextSharp.text;

namespace valvivex.import
{
    /// <summary>
    /// Otevřený PDF dokument, do kterého se přidávají prvky, a jeho písma.
    /// </summary>
    public interface IPdfAppender
    {
        void Add(IElement element);

        /// <summary>Písmo stylu; bez stylu výchozí písmo dokumentu.</summary>
        Font GetFont(ITextStyle style);
    }
}
