/*
 * Produces a PDF file from a record blob. A converter chosen by blob type reads the blob and
 * drives a PdfRichTextWriter, which adds elements through the nested PdfAppender to an A4
 * iTextSharp document. Around the converted body come an optional repeated page header and an
 * optional declaration paragraph, and then, on a new page, attachments that add themselves through
 * the same appender. PdfAppender also supplies every font, choosing an installed TrueType file
 * once per document. The conversion input can be serialized to XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using EDokument.RichObjects;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace valvivex.import
{
    /// <summary>
    /// Sestaví PDF zprávy z dekurzů: záhlaví stránek, záznamy převedené podle druhu blobu, prohlášení
    /// a přílohy (obrázky, grafy, zubní kříž, indexy).
    /// </summary>
    public class PdfExportHelper
    {
        /// <summary>
        /// Input of a conversion as public fields, which XmlSerializer writes as elements.
        /// </summary>
        public class Convert2PdfInput
        {
            public InputBlobType blobType;
            public string declaration;
            public string header;
            public string pxml;
        }

        /// <summary>
        /// Adresář pro protokoly převodu (dočasný adresář uživatele).
        /// </summary>
        public static string GenerateLogDir()
        {
            // CreateDirectory does nothing when the folder exists, so repeated calls return the
            // same path.
            string dir = Path.Combine(Path.GetTempPath(), "eDokument", "log");
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void Convert2Pdf(string pdfFn, InputBlobType blobType, IBlob blob, string declaration, string header, string logDir, IRichObject[] richObjects)
        {
            // An unsupported blob type throws before the output file is created, so no empty file
            // is left behind.
            IDekursBlobConvertor convertor;
            switch (blobType)
            {
                case InputBlobType.PxmlPcDoktor:
                    convertor = new doktor.DekursConvertor(new PdfRichTextWriter());
                    break;
                case InputBlobType.HtmlDentist:
                    convertor = new dentist.DekursConvertor(new PdfRichTextWriter());
                    break;
                default:
                    throw new ArgumentException(string.Format("Nepodporovaný druh blobu {0}.", blobType), "blobType");
            }
            // FileMode.Create overwrites an existing file of the same name.
            using (FileStream output = new FileStream(pdfFn, FileMode.Create, FileAccess.Write))
            {
                // A4 with 50-point margins on every side.
                Document document = new Document(PageSize.A4, 50, 50, 50, 50);
                PdfWriter.GetInstance(document, output);
                PdfAppender pdf = new PdfAppender(document);
                // The header has to be set before Open so it is in place on the first page; false
                // leaves the header without page numbers.
                if (!string.IsNullOrEmpty(header))
                {
                    HeaderFooter pageHeader = new HeaderFooter(new Phrase(header, pdf.GetFont(FontMatcher.ConvertToITextStyle("B;"))), false);
                    pageHeader.Border = Rectangle.BOTTOM_BORDER;
                    document.Header = pageHeader;
                }
                document.Open();
                // Text that is empty or only whitespace skips the converter entirely.
                if (blob.Text.Trim().Length > 0)
                {
                    convertor.Convert(blob, pdf);
                }
                if (!string.IsNullOrEmpty(declaration))
                {
                    Paragraph statement = new Paragraph(declaration, pdf.GetFont(FontMatcher.ConvertToITextStyle("I;")));
                    statement.SpacingBefore = 12;
                    document.Add(statement);
                }
                // Attachments start on a fresh page under their own heading and add themselves in
                // array order.
                if (richObjects != null && richObjects.Length > 0)
                {
                    document.NewPage();
                    document.Add(new Paragraph("Přílohy", pdf.GetFont(FontMatcher.ConvertToITextStyle("B14;"))));
                    foreach (IRichObject richObject in richObjects)
                    {
                        richObject.AppendTo(pdf);
                    }
                }
                // iTextSharp cannot close a document that has no pages, so when nothing was
                // written a single blank paragraph gives it one.
                if (document.PageNumber == 0 && blob.Text.Trim().Length == 0 && string.IsNullOrEmpty(declaration))
                {
                    document.Add(new Paragraph(" "));
                }
                document.Close();
            }
        }

        /// <summary>
        /// Vstup převodu jako XML (Convert2PdfInput serializovaný).
        /// </summary>
        public XmlDocument ConvertInput2Xml(Convert2PdfInput input)
        {
            // The XmlWriter from AppendChild adds its nodes to the document when it is disposed,
            // so the document is returned only after the using block has ended.
            XmlDocument document = new XmlDocument();
            using (XmlWriter writer = document.CreateNavigator().AppendChild())
            {
                new XmlSerializer(typeof(Convert2PdfInput)).Serialize(writer, input);
            }
            return document;
        }

        /// <summary>
        /// Dokument iTextSharp s písmem TrueType s českými znaky (DejaVu Sans, Liberation Sans nebo Arial).
        /// </summary>
        private class PdfAppender : IPdfAppender
        {
            /// <summary>
            /// Sans-serif TrueType files in order of preference: Linux paths first, then Arial from
            /// the Windows fonts folder.
            /// </summary>
            private static readonly string[] candidates =
            {
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
                "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
            };
            /// <summary>
            /// Monospaced files, tried before the sans list.
            /// </summary>
            private static readonly string[] monoCandidates =
            {
                "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "cour.ttf"),
            };

            private readonly Document document;
            /// <summary>
            /// One BaseFont per kind, "sans" or "mono", loaded at first use and kept for this
            /// document.
            /// </summary>
            private readonly Dictionary<string, BaseFont> fonts = new Dictionary<string, BaseFont>();

            internal PdfAppender(Document document)
            {
                this.document = document;
            }

            public void Add(IElement element)
            {
                document.Add(element);
            }

            private BaseFont baseFont(bool mono)
            {
                string key = mono ? "mono" : "sans";
                BaseFont font;
                if (!fonts.TryGetValue(key, out font))
                {
                    // Mono searches its own list and then the sans list, so with only
                    // DejaVuSans.ttf installed both kinds use that file. With no file found,
                    // built-in Helvetica with code page 1250 is used and not embedded. A found
                    // file is embedded with Identity-H encoding, so any Unicode character it
                    // contains can be shown.
                    string file = (mono ? monoCandidates : candidates).Concat(candidates).FirstOrDefault(File.Exists);
                    font = file == null ? BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1250, BaseFont.NOT_EMBEDDED)
                        : BaseFont.CreateFont(file, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
                    fonts[key] = font;
                }
                return font;
            }

            public Font GetFont(ITextStyle style)
            {
                if (style == null)
                {
                    return new Font(baseFont(false), 10);
                }
                // A face name containing courier or mono, in any case, selects the monospaced base
                // font.
                bool mono = style.Face != null && (style.Face.IndexOf("courier", StringComparison.OrdinalIgnoreCase) >= 0 || style.Face.IndexOf("mono", StringComparison.OrdinalIgnoreCase) >= 0);
                int flags = (style.Bold ? Font.BOLD : 0) | (style.Italic ? Font.ITALIC : 0) | (style.Underline ? Font.UNDERLINE : 0) | (style.Strike ? Font.STRIKETHRU : 0);
                // A missing size means 10 points. Raised or lowered text is scaled by 0.7, so 10
                // becomes 7 and 12 becomes 8.4.
                float size = style.Size ?? 10;
                if (style.Raise != TextRaiseType.None)
                {
                    size = size * 0.7f;
                }
                Font font = new Font(baseFont(mono), size, flags);
                // Colour is set only when the style carries one; otherwise the iTextSharp default
                // applies.
                if (style.Color.HasValue)
                {
                    font.Color = new BaseColor(style.Color.Value.R, style.Color.Value.G, style.Color.Value.B);
                }
                return font;
            }
        }
    }
}
