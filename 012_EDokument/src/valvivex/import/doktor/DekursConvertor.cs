/*
 * Converts a blob of custom markup tags into calls on an IValvivexRichTextWriter that append to a
 * PDF. Convert wraps the text in a doc root, reads it with SgmlReader and writes text nodes unless
 * inside a BOX. Start tags go to convertElement, which opens the matching writer block and closes
 * it at once for self-closing tags. End tags go to convertEndElement, which closes the block. The
 * isInBox field is shared state between both handlers. An unknown start tag throws
 * ArgumentException, and builder.Dispose(pdf) runs once at the end.
 */
using System;
using System.Xml;
using Sgml;
using System.IO;
using System.Collections.Generic;

namespace valvivex.import.doktor {
    public class DekursConvertor : IDekursBlobConvertor {
        /// <summary>
        /// Receives every write; it is the instance passed to the constructor and is exposed
        /// through Builder.
        /// </summary>
        private IValvivexRichTextWriter builder = null;
        /// <summary>
        /// Datum typu 20110105
        /// </summary>
        private const string DATE_MASK = "yyyyMMdd";

        private enum DefaultStyles {
            Record = -3,
        }

        /// <summary>
        /// True between a non-empty BOX start tag and a BOX end tag; while set, Convert drops text
        /// nodes, though tags inside the box are still processed.
        /// </summary>
        private bool isInBox;

        public DekursConvertor(IValvivexRichTextWriter builder) {
            this.builder = builder;
        }
        /// <summary>
        /// Consumes the whole blob in one pass and disposes the builder output at the end, so one
        /// call produces the complete content for pxml.
        /// </summary>
        public void Convert(IBlob pxml, IPdfAppender pdf) {
            SgmlReader htmlReader = new SgmlReader();
            htmlReader.WhitespaceHandling = WhitespaceHandling.Significant;
            // The added doc root lets fragments with several top-level tags or leading text parse
            // as one document; convertElement accepts DOC and writes nothing for it.
            string xml = "<doc>" + pxml.Text + "</doc>";
            htmlReader.InputStream = new StringReader(xml);

            Stack<TextStyleChange> textStyleStack = new Stack<TextStyleChange>();

            while (htmlReader.Read()) {
                if (htmlReader.NodeType == XmlNodeType.EndElement) {
                    convertEndElement(pdf, htmlReader);
                } else if (htmlReader.NodeType == XmlNodeType.Element) {
                    convertElement(pdf, htmlReader);

                } else if (htmlReader.NodeType == XmlNodeType.Text || htmlReader.NodeType == XmlNodeType.Whitespace) {
                    if (!isInBox) {
                        builder.Write(pdf, WebTokenizer.FromWebEncoded(htmlReader.Value));
                    }
                }
            }
            builder.Dispose(pdf);

        }

        /// <summary>
        /// Dispatches on the upper-cased tag name, so tag names are case-insensitive. Attribute
        /// names are looked up as written, for example "ID", "autor" and "text".
        /// </summary>
        private void convertElement(IPdfAppender pdf, SgmlReader htmlReader) {
            switch (htmlReader.LocalName.ToUpperInvariant()) {
                #region record
                case "RECORD":
                    // The ID must hold both date and time, as yyyyMMddhhmm after spaces are
                    // removed: "20110105 1430" gives 5 January 2011, 14:30. On failure only a
                    // trace line is written, and no record header is emitted.
                    string idValue = htmlReader.GetAttribute("ID");
                    if (idValue != null) {
                        DocDate dd;
                        if (tryParseDocDate(idValue, out dd)) {
                            string recordAuthor = htmlReader.GetAttribute("autor");
                            builder.WriteRecord(pdf, dd, recordAuthor);
                        } else {
                            System.Diagnostics.Trace.WriteLine(string.Format("Nezdarila se konverze \"{0}\" na DateTime", idValue));
                        }
                    }
                    break;
                #endregion

                #region  signature
                case "SIGNATURE":
                    // Only the date part of ID is required here, because the result of
                    // tryParseDocDateTime is ignored. "20110105" yields a signature whose hour and
                    // minute stay 0, and a signature without an autor attribute is not written.
                    string sigIdValue = htmlReader.GetAttribute("ID");
                    DocDate sigDocDate;
                    if (sigIdValue != null && tryParseDocDateDate(sigIdValue, out sigDocDate)) {
                        tryParseDocDateTime(sigIdValue, ref sigDocDate);
                        string signatureAuthor = htmlReader.GetAttribute("autor");
                        if (signatureAuthor != null) {
                            builder.WriteSignature(pdf, sigDocDate, signatureAuthor);
                        }
                    }
                    break;
                #endregion
                #region picture
                case "PICTURE":
                    // For a self-closing tag the end call follows immediately; otherwise
                    // convertEndElement issues it at the matching end tag. The same pattern is
                    // used for ATTACH, LINK, VIEW, LANG, PARA, TABLE and TABS.
                    string textPicture = htmlReader.GetAttribute("text");
                    if (textPicture != null) {
                        builder.WritePictureBegin(pdf, textPicture);
                    }
                    if (htmlReader.IsEmptyElement) {
                        builder.WritePictureEnd(pdf);
                    }
                    break;
                #endregion

                #region attach
                case "ATTACH":
                    builder.WriteAttachmentBegin(pdf);
                    if (htmlReader.IsEmptyElement) {
                        builder.WriteAttachmentEnd(pdf);
                    }
                    break;
                #endregion

                #region link
                case "LINK":
                    string textLink = htmlReader.GetAttribute("text");
                    if (textLink != null) {
                        builder.WriteLinkBegin(pdf, textLink);
                    }
                    if (htmlReader.IsEmptyElement) {
                        builder.WriteLinkEnd(pdf);
                    }
                    break;
                #endregion

                #region view
                case "VIEW":
                    string textView = htmlReader.GetAttribute("text");
                    if (textView != null) {
                        builder.WriteViewBegin(pdf, textView);
                    }
                    if (htmlReader.IsEmptyElement) {
                        builder.WriteViewEnd(pdf);
                    }
                    break;
                #endregion

                #region font
                case "FONT":
                    // A numeric style attribute selects the int overload of WriteFontBegin.
                    // Otherwise the font attribute is converted by FontMatcher, and with neither
                    // attribute present no font block is opened.
                    string styleFont = htmlReader.GetAttribute("style");
                    int lib;
                    if (styleFont != null && int.TryParse(styleFont, out lib)) {
                        builder.WriteFontBegin(pdf, lib);
                    } else {
                        string fontPrefixed = htmlReader.GetAttribute("font");
                        if (fontPrefixed != null) {
                            ITextStyle fnt = FontMatcher.ConvertToITextStyle(fontPrefixed);
                            builder.WriteFontBegin(pdf, fnt);
                        }
                    }
                    break;
                #endregion

                #region lang
                case "LANG":
                    // Maps the locale id to an ANSI code page: 0 uses the invariant culture and
                    // 2048 the current culture. Any other id uses that culture, falling back to
                    // the current culture when the constructor throws ArgumentException. A missing
                    // or empty lcid skips the tag entirely, and a non-numeric lcid opens no block.
                    string lcidStr = htmlReader.GetAttribute("lcid");
                    if (!string.IsNullOrEmpty(lcidStr)) {
                        int codePage;
                        int lcid;
                        if (int.TryParse(lcidStr, out lcid)) {
                            switch (lcid) {
                                case 0:
                                    codePage = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ANSICodePage;
                                    break;
                                case 2048:
                                    codePage = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
                                    break;
                                default:
                                    try {
                                        codePage = new System.Globalization.CultureInfo(lcid).TextInfo.ANSICodePage;
                                    } catch (ArgumentException) {
                                        codePage = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
                                    }
                                    break;
                            }
                            builder.WriteLcidBegin(pdf, codePage);
                        }
                        if (htmlReader.IsEmptyElement) {
                            builder.WriteLcidEnd(pdf);
                        }
                    }
                    break;
                #endregion

                #region para
                case "PARA":
                    // Only the exact values "C" and "R" select Align.C and Align.R. A missing,
                    // lower-case or other value gives Align.L.
                    string align = htmlReader.GetAttribute("align");
                    Align align2;
                    switch (align) {
                        case "C":
                            align2 = Align.C;
                            break;
                        case "R":
                            align2 = Align.R;
                            break;
                        default:
                            align2 = Align.L;
                            break;
                    }
                    builder.WriteParaBegin(pdf, align2);
                    if (htmlReader.IsEmptyElement) {
                        builder.WriteParaEnd(pdf);
                    }
                    break;

                #endregion

                #region table
                case "TABLE":
                    builder.WriteTableBegin(pdf);
                    if (htmlReader.IsEmptyElement) {
                        builder.WriteTableEnd(pdf);
                    }
                    break;
                #endregion

                #region tabs
                case "TABS":
                    // Reads tab1, tab2 and so on until the first missing attribute. Each value is
                    // "position[,alignment]" in invariant culture. A tab whose position does not
                    // parse is skipped, but the index still advances, so tab1="12.5", tab2="x",
                    // tab3="30,1" yields tabs numbered 1 and 3. Tab 1 has the default
                    // tomAlignLeft, and tab 3 has alignment value 1.
                    Queue<TabInfo> tabulators = new Queue<TabInfo>();
                    int index = 1;
                    while (true) {
                        string name = string.Format("tab{0}", index);
                        string value = htmlReader.GetAttribute(name);
                        if (value == null) {
                            break;
                        }
                        string[] comaSplit = value.Split(',');
                        if (comaSplit.Length > 0) {
                            float tabValue;
                            if (float.TryParse(comaSplit[0],
                                System.Globalization.NumberStyles.Any,
                                System.Globalization.CultureInfo.InvariantCulture,
                                out tabValue)) {
                                TabAlign tabAlignment = TabAlign.tomAlignLeft;
                                int tabAlign;
                                if (comaSplit.Length > 1 &&
                                    int.TryParse(comaSplit[1],
                                    System.Globalization.NumberStyles.Any,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out tabAlign)) {
                                    tabAlignment = (TabAlign)tabAlign;
                                }
                                tabulators.Enqueue(new TabInfo(index, tabValue, tabAlignment));
                            }
                        }
                        index++;
                    }
                    builder.WriteTabsBegin(pdf, tabulators.ToArray());
                    if (htmlReader.IsEmptyElement) {
                        builder.WriteTabsEnd(pdf);
                    }
                    break;
                #endregion
                case "BOX":
                    // A self-closing BOX leaves isInBox false, so following text is still written.
                    isInBox = !htmlReader.IsEmptyElement;
                    break;
                case "DOC":
                    break;
                default:
                    // Any tag not listed above aborts the conversion, so every new tag in the
                    // input format needs a case here.
                    throw new ArgumentException(htmlReader.LocalName.ToUpperInvariant(), "elementName");
            }

        }

        /// <summary>
        /// End tags not listed here, such as RECORD, SIGNATURE and DOC, are ignored because their
        /// output is written entirely at the start tag.
        /// </summary>
        private void convertEndElement(IPdfAppender pdf, SgmlReader htmlReader) {
            switch (htmlReader.LocalName.ToUpperInvariant()) {
                case "PICTURE":
                    builder.WritePictureEnd(pdf);
                    break;
                case "ATTACH":
                    builder.WriteAttachmentEnd(pdf);
                    break;
                case "LINK":
                    builder.WriteLinkEnd(pdf);
                    break;
                case "VIEW":
                    builder.WriteViewEnd(pdf);
                    break;
                case "FONT":
                    builder.WriteFontEnd(pdf);
                    break;
                case "TABLE":
                    builder.WriteTableEnd(pdf);
                    break;
                case "LANG":
                    builder.WriteLcidEnd(pdf);
                    break;
                case "PARA":
                    builder.WriteParaEnd(pdf);
                    break;
                case "TABS":
                    builder.WriteTabsEnd(pdf);
                    break;
                case "BOX":
                    isInBox = false;
                    break;
            }
        }

        #region Statics Functions

        /// <summary>
        /// After spaces are removed, the four characters following the eight date characters are
        /// read as hhmm into Hodina and Minuta. For "20110105 1430" this gives 14 and 30. Input
        /// shorter than twelve characters returns false and leaves dd unchanged, and the ref
        /// parameter keeps the date fields already filled in.
        /// </summary>
        static bool tryParseDocDateTime(string id, ref DocDate dd) {
            string compactId = id.Replace(" ", "");
            if (compactId.Length < DATE_MASK.Length + "hhmm".Length) {
                return false;
            }
            string timePart = compactId.Substring(DATE_MASK.Length, "hhmm".Length);
            return int.TryParse(timePart.Substring(0, 2), out dd.Hodina)
                && int.TryParse(timePart.Substring(2, 2), out dd.Minuta);
        }

        /// <summary>
        /// dd is reset first, then the first eight characters after space removal are read as
        /// yyyyMMdd, so "20110105" gives Rok 2011, Mesic 1, Den 5. Month and day ranges are not
        /// checked.
        /// </summary>
        static bool tryParseDocDateDate(string id,out DocDate dd) {
            dd = default(DocDate);
            string compactId = id.Replace(" ", "");
            if (compactId.Length < DATE_MASK.Length) {
                return false;
            }
            string datePart = compactId.Substring(0, DATE_MASK.Length);
            return int.TryParse(datePart.Substring(0, 4), out dd.Rok)
                && int.TryParse(datePart.Substring(4, 2), out dd.Mesic)
                && int.TryParse(datePart.Substring(6, 2), out dd.Den);
        }
        /// <summary>
        /// Succeeds only when both date and time parse; if the date fails, the time is not
        /// attempted.
        /// </summary>
        private static bool tryParseDocDate(string id, out DocDate dd ){
           bool isDocDateDate=tryParseDocDateDate(id,out dd);
           return isDocDateDate ? tryParseDocDateTime(id, ref dd):false;
        }

        #endregion
        /// <summary>
        /// Возвращает использующийся в данный момент экземпляр класса, реализующего IValvivexRichTextWriter
        /// </summary>
        public IValvivexRichTextWriter Builder {
            // Returns the same writer that the constructor received.
            get { return builder; }
        }
    }

}
