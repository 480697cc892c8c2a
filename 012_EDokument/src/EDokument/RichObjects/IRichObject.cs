using valvivex.import;

namespace EDokument.RichObjects
{
    /// <summary>
    /// Příloha zprávy (obrázek, graf, zubní kříž, index), kterou PdfCreator připojí za záznamy.
    /// </summary>
    public interface IRichObject
    {
        void AppendTo(IPdfAppender pdf);
    }
}
