/*
 * Turns the converter's call sequence into iTextSharp elements. Text collects in one open
 * paragraph, created at first use and flushed whenever a structural call arrives, either into the
 * document or into the innermost open list as a list item. Font calls push and pop a style stack
 * whose top styles each new chunk, and lists nest through a second stack. Record heads and
 * signatures are added as their own paragraphs, while pictures, attachments and views become
 * bracketed notes in the text. Dispose has to be called at the end, or the last paragraph and any
 * open lists never reach the document.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;

namespace valvivex.import
{
    /// <summary>
    /// IValvivexRichTextWriter do PDF (iTextSharp): odstavce s písmy ze zásobníku stylů, seznamy,
    /// hlavička a podpis záznamu; obrázky, přílohy a odkazy jako popis v textu.
    /// </summary>
    public class PdfRichTextWriter : IValvivexRichTextWriter
    {
        /// <summary>
        /// The top of the stack styles new text; an empty stack means the document's default font.
        /// </summary>
        private readonly Stack<ITextStyle> styles = new Stack<ITextStyle>();
        private readonly Stack<List> lists = new Stack<List>();
        /// <summary>
        /// The paragraph being filled, or null when nothing is pending.
        /// </summary>
        private Paragraph paragraph;
        /// <summary>
        /// Alignment given to the next paragraph that para() creates.
        /// </summary>
        private int alignment = Element.ALIGN_LEFT;
        private string pendingLink;

        private ITextStyle current
        {
            get { return styles.Count == 0 ? null : styles.Peek(); }
        }

        /// <summary>
        /// Creates the paragraph only when content arrives, so structural calls with nothing in
        /// between add no empty paragraphs.
        /// </summary>
        private Paragraph para()
        {
            if (paragraph == null)
            {
                paragraph = new Paragraph();
                paragraph.Alignment = alignment;
            }
            return paragraph;
        }

        private void flush(IPdfAppender pdf)
        {
            if (paragraph == null)
            {
                return;
            }
            // Inside a list, each flushed paragraph becomes exactly one item of the innermost
            // list.
            if (lists.Count > 0)
            {
                ListItem item = new ListItem();
                item.AddAll(paragraph);
                lists.Peek().Add(item);
            }
            else
            {
                pdf.Add(paragraph);
            }
            paragraph = null;
        }

        public void Write(IPdfAppender pdf, string text)
        {
            // CRLF and a lone CR both become LF first, so "a\r\nb" and "a\rb" each give a chunk a,
            // a newline and a chunk b. An empty line adds only the newline, and tabs become
            // spaces.
            string[] lines = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    para().Add(Chunk.Newline);
                }
                if (lines[i].Length > 0)
                {
                    para().Add(new Chunk(lines[i].Replace('\t', ' '), pdf.GetFont(current)));
                }
            }
        }

        public void WriteLine(IPdfAppender pdf)
        {
            para().Add(Chunk.Newline);
        }

        public void WriteRecord(IPdfAppender pdf, DocDate date, string author)
        {
            // Flushing first keeps the head after the text written before it.
            flush(pdf);
            // Day, month, hour and minute are padded to two digits, so 7 becomes 07; the year is
            // written as it is.
            Paragraph head = new Paragraph(new Chunk(string.Format("{0:00}.{1:00}.{2} {3:00}:{4:00}  {5}", date.Den, date.Mesic, date.Rok, date.Hodina, date.Minuta, author),
                pdf.GetFont(FontMatcher.ConvertToITextStyle("B;"))));
            head.SpacingBefore = 8;
            pdf.Add(head);
        }

        public void WriteSignature(IPdfAppender pdf, DocDate date, string author)
        {
            flush(pdf);
            Paragraph signature = new Paragraph(new Chunk(string.Format("{0}, {1:00}.{2:00}.{3}", author, date.Den, date.Mesic, date.Rok),
                pdf.GetFont(FontMatcher.ConvertToITextStyle("I;"))));
            signature.Alignment = Element.ALIGN_RIGHT;
            pdf.Add(signature);
        }

        private void note(IPdfAppender pdf, string text)
        {
            // Notes stand in the text in square brackets, in a style built from "I;", and stay in
            // the pending paragraph.
            para().Add(new Chunk("[" + text + "]", pdf.GetFont(FontMatcher.ConvertToITextStyle("I;"))));
        }

        public void WritePictureBegin(IPdfAppender pdf, string text) { note(pdf, "obrázek: " + text); }
        public void WritePictureEnd(IPdfAppender pdf) { }
        public void WriteAttachmentBegin(IPdfAppender pdf) { note(pdf, "příloha"); }
        public void WriteAttachmentEnd(IPdfAppender pdf) { }

        public void WriteLinkBegin(IPdfAppender pdf, string text)
        {
            pendingLink = text;
            // The style from GetFont is recoloured blue, so the link text stands out from the
            // chunks around it.
            Font font = pdf.GetFont(FontMatcher.ConvertToITextStyle("U;"));
            font.Color = BaseColor.Blue;
            para().Add(new Chunk(text, font));
        }

        public void WriteLinkEnd(IPdfAppender pdf) { pendingLink = null; }
        public void WriteViewBegin(IPdfAppender pdf, string text) { note(pdf, text); }
        public void WriteViewEnd(IPdfAppender pdf) { }

        public void WriteFontBegin(IPdfAppender pdf, int libraryStyle)
        {
            // Pushes the current style again, so text keeps its look and the matching WriteFontEnd
            // still has an entry to pop.
            styles.Push(current);
        }

        public void WriteFontBegin(IPdfAppender pdf, ITextStyle style)
        {
            styles.Push(style);
        }

        public void WriteFontEnd(IPdfAppender pdf)
        {
            // An End without a Begin is ignored rather than throwing on an empty stack.
            if (styles.Count > 0)
            {
                styles.Pop();
            }
        }

        public void WriteLcidBegin(IPdfAppender pdf, int codePage) { }
        public void WriteLcidEnd(IPdfAppender pdf) { }

        public void WriteParaBegin(IPdfAppender pdf, Align align)
        {
            // The pending paragraph keeps its own alignment; the new value applies to the next
            // one.
            flush(pdf);
            alignment = align == Align.C ? Element.ALIGN_CENTER : align == Align.R ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;
        }

        public void WriteParaEnd(IPdfAppender pdf)
        {
            flush(pdf);
            alignment = Element.ALIGN_LEFT;
        }

        public void WriteTableBegin(IPdfAppender pdf) { flush(pdf); }
        public void WriteTableEnd(IPdfAppender pdf) { flush(pdf); }
        public void WriteTabsBegin(IPdfAppender pdf, TabInfo[] tabs) { }
        public void WriteTabsEnd(IPdfAppender pdf) { }

        public void WriteListBegin(IPdfAppender pdf, HtmlListType type)
        {
            flush(pdf);
            // OL gives a numbered list and any other type a plain one, with a 12-point symbol
            // indent; UL gets a bullet.
            List list = new List(type == HtmlListType.OL, 12);
            if (type == HtmlListType.UL)
            {
                list.SetListSymbol("\u2022");
            }
            lists.Push(list);
        }

        public void WriteListEnd(IPdfAppender pdf)
        {
            // Flushing first puts the last item into this list before it is closed.
            flush(pdf);
            if (lists.Count == 0)
            {
                return;
            }
            List list = lists.Pop();
            // A nested list is added to its parent list; only the outermost one goes to the
            // document.
            if (lists.Count > 0)
            {
                lists.Peek().Add(list);
            }
            else
            {
                pdf.Add(list);
            }
        }

        /// <summary>
        /// Item boundaries only flush, so the text between them becomes one list item.
        /// </summary>
        public void WriteListItemBegin(IPdfAppender pdf) { flush(pdf); }
        public void WriteListItemEnd(IPdfAppender pdf) { flush(pdf); }

        public void Dispose(IPdfAppender pdf)
        {
            flush(pdf);
            // Closes lists left open, so their content still reaches the document.
            while (lists.Count > 0)
            {
                WriteListEnd(pdf);
            }
        }
    }
}
