// Stand-in for O2S.Components.PDFView4NET.PDFDocument (commercial viewer, not to be had here):
// loads the PDF with PdfPig, gives page count, page sizes and words, bookmarks and attachments,
// saves the loaded bytes and prints the pages through System.Drawing.Printing. SerialNumber is kept, not judged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using O2S.Components.PDFView4NET.Printing;
using UglyToad.PdfPig;

namespace O2S.Components.PDFView4NET
{
    public enum PDFPageLayout { SinglePage, OneColumn, TwoColumnLeft, TwoColumnRight }
    public enum PDFPageMode { UseNone, UseOutlines, UseThumbs, FullScreen, UseAttachments }
    public enum PDFPageDisplayLayout { SinglePage, OneColumn }
    public enum PDFRenderingProgressDisplayMode { None, Text }
    public enum UserInteractiveWorkMode { None, PanAndScan, Selection }
    public enum PDFZoomMode { Custom, FitVisible, PageWidth, ZoomFitHeight }

    public class PDFBookmark
    {
        public string Title { get; set; }
        /// <summary>0-based, -1 when the bookmark goes nowhere in the document.</summary>
        public int PageNumber { get; set; }
        public List<PDFBookmark> Bookmarks { get; } = new List<PDFBookmark>();
    }

    public class PDFFileAttachment
    {
        public string FileName { get; set; }
        public byte[] Payload { get; set; }
    }

    public class PDFAnnotationToolTip
    {
        public string Title { get; set; }
    }

    public class PDFDocument : Component
    {
        byte[] data;
        readonly List<SizeF> pageSizes = new List<SizeF>();
        readonly List<List<Tuple<string, RectangleF>>> pageWords = new List<List<Tuple<string, RectangleF>>>();

        public PDFDocument() { }
        public PDFDocument(IContainer container) { container?.Add(this); }

        public bool DelayedLoadForFileAttachments { get; set; }
        public object Metadata { get; set; }
        public PDFPageLayout PageLayout { get; set; }
        public PDFPageMode PageMode { get; set; }
        public string SerialNumber { get; set; }
        public List<PDFBookmark> Bookmarks { get; } = new List<PDFBookmark>();
        public List<PDFFileAttachment> FileAttachments { get; } = new List<PDFFileAttachment>();
        public List<PDFPageView> PDFPageViews { get; } = new List<PDFPageView>();
        public int PageCount { get { return pageSizes.Count; } }

        /// <summary>Raised after a document was loaded or closed; the views draw again.</summary>
        public event EventHandler DocumentChanged;

        public void Load(string fileName) { Load(File.ReadAllBytes(fileName)); }

        public void Load(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            Load(ms.ToArray());
        }

        void Load(byte[] bytes)
        {
            Clear();
            using (UglyToad.PdfPig.PdfDocument pig = UglyToad.PdfPig.PdfDocument.Open(bytes))
            {
                foreach (UglyToad.PdfPig.Content.Page page in pig.GetPages())
                {
                    pageSizes.Add(new SizeF((float)page.Width, (float)page.Height));
                    pageWords.Add(page.GetWords().Select(w => Tuple.Create(w.Text, new RectangleF(
                        (float)w.BoundingBox.Left, (float)(page.Height - w.BoundingBox.Top),
                        (float)w.BoundingBox.Width, (float)w.BoundingBox.Height))).ToList());
                }
                if (pig.TryGetBookmarks(out UglyToad.PdfPig.Outline.Bookmarks bookmarks))
                {
                    foreach (UglyToad.PdfPig.Outline.BookmarkNode node in bookmarks.Roots)
                        Bookmarks.Add(ToBookmark(node));
                }
                if (pig.Advanced.TryGetEmbeddedFiles(out IReadOnlyList<UglyToad.PdfPig.Content.EmbeddedFile> files))
                {
                    foreach (UglyToad.PdfPig.Content.EmbeddedFile file in files)
                        FileAttachments.Add(new PDFFileAttachment { FileName = file.Name, Payload = file.Bytes.ToArray() });
                }
            }
            data = bytes;
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        static PDFBookmark ToBookmark(UglyToad.PdfPig.Outline.BookmarkNode node)
        {
            PDFBookmark b = new PDFBookmark { Title = node.Title, PageNumber = -1 };
            UglyToad.PdfPig.Outline.DocumentBookmarkNode d = node as UglyToad.PdfPig.Outline.DocumentBookmarkNode;
            if (d != null) b.PageNumber = d.PageNumber - 1;
            foreach (UglyToad.PdfPig.Outline.BookmarkNode child in node.Children)
                b.Bookmarks.Add(ToBookmark(child));
            return b;
        }

        void Clear()
        {
            data = null;
            pageSizes.Clear();
            pageWords.Clear();
            Bookmarks.Clear();
            FileAttachments.Clear();
        }

        /// <summary>
        /// The bytes given to Load are written back unchanged, so changes made through this object
        /// never reach the file. The library's Save writes the document as it now stands.
        /// </summary>
        public void Save(string fileName)
        {
            if (data == null) throw new InvalidOperationException("No document is loaded.");
            File.WriteAllBytes(fileName, data);
        }

        public void Close()
        {
            Clear();
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Page size in points (1/72 inch).</summary>
        public SizeF GetPageSize(int page) { return pageSizes[page]; }

        /// <summary>Draws page <paramref name="page"/> (0-based) into <paramref name="bounds"/>: white sheet, words at their places.</summary>
        public void DrawPage(Graphics g, int page, RectangleF bounds)
        {
            g.FillRectangle(Brushes.White, bounds);
            g.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            float scale = bounds.Width / pageSizes[page].Width;
            foreach (Tuple<string, RectangleF> w in pageWords[page])
            {
                // Only the extracted words are drawn, each in a generic sans-serif font as tall as
                // its box. Images, lines and the page's own fonts are left out, unlike the
                // library, which renders the whole page; printed pages hold only these words too.
                float size = Math.Max(1f, w.Item2.Height * scale);
                using (Font font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Pixel))
                {
                    g.DrawString(w.Item1, font, Brushes.Black, bounds.X + w.Item2.X * scale, bounds.Y + w.Item2.Y * scale);
                }
            }
        }

        public void Print(PDFPrintSettings settings)
        {
            if (PageCount == 0) throw new InvalidOperationException("No document is loaded.");
            PrinterSettings ps = settings.PrinterSettings;
            int page = ps.PrintRange == PrintRange.SomePages ? ps.FromPage - 1 : 0;
            // With SomePages from 2 to 9 on a 5-page document, pages 1 to 4 (0-based) are printed,
            // one per PrintPage event, each scaled to fit the margin bounds.
            int last = ps.PrintRange == PrintRange.SomePages ? Math.Min(ps.ToPage, PageCount) - 1 : PageCount - 1;
            using (PrintDocument doc = new PrintDocument())
            {
                doc.PrinterSettings = ps;
                doc.DocumentName = settings.DocumentName;
                doc.PrintPage += (s, e) =>
                {
                    SizeF size = pageSizes[page];
                    float scale = Math.Min(e.MarginBounds.Width / size.Width, e.MarginBounds.Height / size.Height);
                    DrawPage(e.Graphics, page, new RectangleF(e.MarginBounds.X, e.MarginBounds.Y, size.Width * scale, size.Height * scale));
                    page++;
                    e.HasMorePages = page <= last;
                };
                doc.Print();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Clear();
            base.Dispose(disposing);
        }
    }
}
