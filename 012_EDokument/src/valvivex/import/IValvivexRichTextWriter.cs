/*
 * Takes the content of records as a series of calls in reading order. These cover plain text and
 * line breaks, record heads and signatures, and Begin/End pairs for fonts, paragraphs, lists, list
 * items, tables, tabs, links, pictures, attachments and views. Every call receives the target
 * IPdfAppender, so an implementation writes into whatever document it is handed. Dispose finishes
 * output still pending.
 */
namespace valvivex.import
{
    /// <summary>
    /// Zápis formátovaného textu záznamů do PDF: převodníky dekurzů volají prvky v pořadí, jak je čtou.
    /// </summary>
    public interface IValvivexRichTextWriter
    {
        /// <summary>
        /// The text may contain line breaks; how they are laid out is left to the implementation.
        /// </summary>
        void Write(IPdfAppender pdf, string text);
        void WriteLine(IPdfAppender pdf);
        void WriteRecord(IPdfAppender pdf, DocDate date, string author);
        void WriteSignature(IPdfAppender pdf, DocDate date, string author);
        void WritePictureBegin(IPdfAppender pdf, string text);
        void WritePictureEnd(IPdfAppender pdf);
        void WriteAttachmentBegin(IPdfAppender pdf);
        void WriteAttachmentEnd(IPdfAppender pdf);
        void WriteLinkBegin(IPdfAppender pdf, string text);
        void WriteLinkEnd(IPdfAppender pdf);
        void WriteViewBegin(IPdfAppender pdf, string text);
        void WriteViewEnd(IPdfAppender pdf);
        /// <summary>Styl z knihovny stylů programu (číslo).</summary>
        void WriteFontBegin(IPdfAppender pdf, int libraryStyle);
        /// <summary>
        /// Pushes an explicit style; WriteFontEnd closes either overload.
        /// </summary>
        void WriteFontBegin(IPdfAppender pdf, ITextStyle style);
        void WriteFontEnd(IPdfAppender pdf);
        /// <summary>
        /// Receives a code page for the text that follows; the matching End call closes it.
        /// </summary>
        void WriteLcidBegin(IPdfAppender pdf, int codePage);
        void WriteLcidEnd(IPdfAppender pdf);
        void WriteParaBegin(IPdfAppender pdf, Align align);
        void WriteParaEnd(IPdfAppender pdf);
        void WriteTableBegin(IPdfAppender pdf);
        void WriteTableEnd(IPdfAppender pdf);
        void WriteTabsBegin(IPdfAppender pdf, TabInfo[] tabs);
        void WriteTabsEnd(IPdfAppender pdf);
        void WriteListBegin(IPdfAppender pdf, HtmlListType type);
        void WriteListEnd(IPdfAppender pdf);
        void WriteListItemBegin(IPdfAppender pdf);
        void WriteListItemEnd(IPdfAppender pdf);
        /// <summary>Dopíše rozepsaný odstavec.</summary>
        void Dispose(IPdfAppender pdf);
    }
}
