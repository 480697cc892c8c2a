/*
 * Turns the HTML body of a dentist record blob into calls on an IValvivexRichTextWriter that
 * append to a PDF. Convert reads the record date and author once through DekursReader. It then
 * runs convert for every body element, which writes a record header, walks that element's subtree
 * and ends with a signature. Inline style tags are kept on a stack, and text runs get font
 * begin/end calls only when the combined style changes. BR and list tags map to line and list
 * calls, listItemPending carries list state across all calls on one instance, and
 * builder.Dispose(pdf) runs once at the end.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Sgml;

namespace valvivex.import.dentist {

    public class DekursConvertor : IDekursBlobConvertor {
        /// <summary>
        /// Receives every write made by this class; it is the instance passed to the constructor
        /// and is exposed unchanged through Builder.
        /// </summary>
        private IValvivexRichTextWriter builder = null;
        /// <summary>
        /// Base size for FONT size attributes. A relative value is added to it in steps of
        /// DEFAULT_DENTIST_FONT_SIZE_DIFF, so size="+2" on a FONT with no earlier size gives 10 +
        /// 2*4 = 18.
        /// </summary>
        private const int DEFAULT_DENTIST_FONT_SIZE = 10; //Je to v UNITU
        /// <summary>
        /// Multiplier for one HTML font size step, used for both relative and absolute sizes:
        /// size="3" gives 3*4 = 12 and size="-1" gives 10 - 4 = 6.
        /// </summary>
        private const int DEFAULT_DENTIST_FONT_SIZE_DIFF = 4; //Je to v UNITU
        /// <summary>
        /// Because this is an instance field rather than a local, an item left open at the end of
        /// one body element is still pending when the next element or the next Convert call starts.
        /// </summary>
        private bool listItemPending = false; //Дирти флажек, предчитающий tag </li> и заменяет </li><li> на один </li>

        public DekursConvertor(IValvivexRichTextWriter builder) {
            this.builder = builder;
        }

        /// <summary>
        /// Expects htmlReaderOrig to be positioned on a body element. The output is always framed
        /// as WriteRecord, then the content, then WriteSignature, all using the date and author
        /// from ri.
        /// </summary>
        private void convert(XmlReader htmlReaderOrig, DekursReader.RecordInfo ri, IPdfAppender pdf) {
            // ReadSubtree confines the loop below to the current element and its descendants, so
            // Read returns false at that element's end tag instead of running to the end of the
            // document.
            XmlReader htmlReader = htmlReaderOrig.ReadSubtree();
            DocDate dd = ri.Datum;
            builder.WriteRecord(pdf, dd, ri.Autor);
            //Trackování letování starého stylu
            Stack<TextStyleChange> materialStack = new Stack<TextStyleChange>();

            // oldStyle holds the style of the last written text run. styleSpecified records
            // whether a WriteFontBegin is still open and needs a matching WriteFontEnd.
            ResultTextStyleChange oldStyle = default(ResultTextStyleChange);
            bool styleSpecified = false;
            while (htmlReader.Read()) {
                // BR is matched case-insensitively and checked before the style and list tests, so
                // every BR start tag produces exactly one WriteLine.
                if (htmlReader.NodeType == XmlNodeType.Element && string.Compare(htmlReader.LocalName, "BR", true) == 0) {
                    builder.WriteLine(pdf);
                } else if (htmlReader.NodeType == XmlNodeType.Element) {
                    String elementName = htmlReader.LocalName.ToUpperInvariant();
                    // Style elements only push their change onto the stack and skip the list
                    // switch; nothing is written until text arrives, when the whole stack is
                    // turned into one style.
                    if (isTextStyleElement(elementName)) {
                        TextStyleChange tsc = estimateTextStyleChange(htmlReader);

                        materialStack.Push(tsc);
                        continue;
                    }
                    // Elements other than the style tags, UL, OL and LI (for example P or SPAN)
                    // produce no output themselves, but their text nodes are still written.
                    switch (elementName.ToUpperInvariant()) {
                        case "UL":
                            builder.WriteListBegin(pdf, HtmlListType.UL);
                            break;
                        case "OL":
                            builder.WriteListBegin(pdf, HtmlListType.OL);
                            break;
                        // An LI start while another item is still open closes that item first. As
                        // a result, "<li>a<li>b" without end tags still yields two matched
                        // begin/end pairs.
                        case "LI":
                            if (listItemPending) {
                                listItemPending = false;
                                builder.WriteListItemEnd(pdf);
                            }
                            builder.WriteListItemBegin(pdf);
                            listItemPending = true;
                            break;
                    }
                } else if (htmlReader.NodeType == XmlNodeType.EndElement) {
                    String elementName = htmlReader.LocalName.ToUpperInvariant();
                    if (isTextStyleElement(elementName)) {
                        // Pops until the popped entry has the closing tag's name or the stack is
                        // empty. With a stack of B, U (U on top) and end tag B, U and then B are
                        // removed. With only B on the stack and end tag U, B is removed and the
                        // loop stops at zero. An end tag arriving when the stack is already empty
                        // makes Pop throw InvalidOperationException.
                        TextStyleChange tscTop;      //если на вершине стека лежит элемент, 
                        do {                  //закрывающийся в данное время - снимем его, если нет - то полезности он нам все равно не принесет.
                            tscTop = materialStack.Pop();
                        } while (materialStack.Count > 0 && !tscTop.ElementName.Equals(elementName));
                    } else {
                        // Ending a list first closes any open item so that WriteListItemEnd always
                        // comes before WriteListEnd. An LI end tag only closes an item that is
                        // still pending, so a second end tag for the same item writes nothing.
                        switch (elementName) {
                            case "OL":
                            case "UL":
                                if (listItemPending) {
                                    listItemPending = false;
                                    builder.WriteListItemEnd(pdf);
                                }
                                builder.WriteListEnd(pdf);
                                break;
                            case "LI":
                                if (listItemPending) {
                                    listItemPending = false;
                                    builder.WriteListItemEnd(pdf);
                                }
                                break;
                        }
                    }

                } else if (htmlReader.NodeType == XmlNodeType.Text || htmlReader.NodeType == XmlNodeType.Whitespace) {
                    // Stack.ToArray lists entries from top to bottom, so the style passed to
                    // ResultTextStyleChange reflects all style elements open at this text node.
                    ResultTextStyleChange srs = new ResultTextStyleChange(materialStack.ToArray());
                    // Font calls change only when the style differs from the previous run.
                    // Consecutive text nodes in the same style therefore share one font block, and
                    // a switch to an empty style just closes the previous block.
                    if (!srs.Equals(oldStyle)) {
                        if (styleSpecified) {
                            builder.WriteFontEnd(pdf);
                            styleSpecified = false;
                        }
                        if (!srs.IsEmpty) {
                            builder.WriteFontBegin(pdf, srs);
                            styleSpecified = true;
                        }
                        oldStyle = srs;
                    }
                    // Text and significant whitespace nodes both pass through
                    // WebTokenizer.FromWebEncoded before being written.
                    builder.Write(pdf, WebTokenizer.FromWebEncoded(htmlReader.Value));
                }
            }
            // Closes the last open font block so that the signature written next is outside any
            // font formatting.
            if (styleSpecified) {
                builder.WriteFontEnd(pdf);
                styleSpecified = false;
            }
            builder.WriteSignature(pdf, dd, ri.Autor);
        }

        /// <summary>
        /// Recognizes the nine inline tags that estimateTextStyleChange maps to a style. The
        /// comparison is upper-case, so the element name may arrive in any case.
        /// </summary>
        private static bool isTextStyleElement(string elementName) {
            bool result = false;
            switch (elementName.ToUpperInvariant()) {
                case "STRONG":
                case "B":
                case "U":
                case "EM":
                case "DEL":
                case "STRIKE":
                case "SUB":
                case "SUP":
                case "FONT":
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds one stack entry for the current start tag. ElementName is stored upper-case so
        /// that convert can match it against upper-cased end-tag names when popping.
        /// </summary>
        private static TextStyleChange estimateTextStyleChange(XmlReader htmlReader) {
            TextStyleChange stl = default(TextStyleChange);
            stl.ElementName = htmlReader.LocalName.ToUpperInvariant();

            switch (stl.ElementName) {
                case "B":
                case "STRONG":
                    stl.STRONG = true;
                    break;
                case "U":
                    stl.U = true;
                    break;
                case "EM":
                    stl.EM = true;
                    break;
                case "DEL":
                case "STRIKE":
                    stl.STRIKE = true;
                    break;
                case "SUB":
                    stl.TextRaise = TextRaiseType.SUB;
                    break;
                case "SUP":
                    stl.TextRaise = TextRaiseType.SUP;
                    break;
                case "FONT":
                    // Reads FONT attributes by moving the reader onto them; only color, face, size
                    // and style have any effect, and other attribute names are ignored.
                    for (int i = 0; i < htmlReader.AttributeCount; i++) {
                        if (htmlReader.MoveToFirstAttribute()) {
                            do {
                                switch (htmlReader.LocalName.ToLowerInvariant()) {
                                    case "color":
                                        System.Drawing.Color clrColor = System.Drawing.ColorTranslator.FromHtml(htmlReader.Value);
                                        stl.FONTcolor = clrColor;
                                        break;
                                    case "face":
                                        stl.FONTface = htmlReader.Value;
                                        break;
                                    case "size":
                                        // A blank size attribute leaves FONTsize unset, so the
                                        // writer receives no size for this element.
                                        if (!string.IsNullOrWhiteSpace(htmlReader.Value)) {
                                            if (htmlReader.Value.StartsWith("+") || htmlReader.Value.StartsWith("-")) {
                                                string number = htmlReader.Value.Substring(1);
                                                // A value of "+0" or "-0" is skipped. Inside the
                                                // do/while, continue jumps to MoveToNextAttribute,
                                                // so any remaining attributes are still read.
                                                if ("0".Equals(number)) { //Nesmyslna implementace MSF WordML_WS_ToText 
                                                    continue;
                                                }
                                                string diff = htmlReader.Value.Substring(0, 1);
                                                // int.Parse throws FormatException for a non-numeric
                                                // remainder such as "+x", which ends the whole
                                                // conversion.
                                                int delta = int.Parse(number);
                                                // A relative size is applied to a size already set
                                                // on this entry, or otherwise to
                                                // DEFAULT_DENTIST_FONT_SIZE.
                                                if (stl.FONTsize.HasValue) {
                                                    switch (diff) {
                                                        case "-":
                                                            stl.FONTsize = stl.FONTsize.Value - delta * DEFAULT_DENTIST_FONT_SIZE_DIFF;
                                                            break;
                                                        case "+":
                                                            stl.FONTsize = stl.FONTsize.Value + delta * DEFAULT_DENTIST_FONT_SIZE_DIFF;
                                                            break;
                                                        default:
                                                            throw new InvalidOperationException(string.Format("Unsopported diff {0}", diff));
                                                    }
                                                } else {
                                                    switch (diff) {
                                                        case "-":
                                                            stl.FONTsize = DEFAULT_DENTIST_FONT_SIZE - delta * DEFAULT_DENTIST_FONT_SIZE_DIFF;
                                                            break;
                                                        case "+":
                                                            stl.FONTsize = DEFAULT_DENTIST_FONT_SIZE + delta * DEFAULT_DENTIST_FONT_SIZE_DIFF;
                                                            break;
                                                        default:
                                                            throw new InvalidOperationException(string.Format("Unsopported diff {0}", diff));
                                                    }
                                                }
                                            } else {
                                                // An absolute size is the step multiplier times the
                                                // HTML size, with no base added: size="2" gives 8.
                                                stl.FONTsize = int.Parse(htmlReader.Value) * DEFAULT_DENTIST_FONT_SIZE_DIFF;
                                            }
                                        }
                                        break;
                                    case "style":
                                        // Only a background colour inside the style attribute is
                                        // used; any other CSS in it is ignored.
                                        System.Drawing.Color? background = parseBackgroundColor(htmlReader.Value);
                                        if (background.HasValue) {
                                            stl.FONTbackground = background.Value;
                                        }
                                        break;
                                }
                            } while (htmlReader.MoveToNextAttribute()) ;
                        }
                    }
                    break;
            }
            return stl;
        }

        /// <summary>
        /// Returns a colour only for "background-color:" followed by optional whitespace and a
        /// six-digit hex value, matched case-insensitively. For example, "BACKGROUND-COLOR:
        /// #1a2b3c" yields that colour, while a three-digit form such as "#fff" or a named colour
        /// gives null.
        /// </summary>
        private static System.Drawing.Color? parseBackgroundColor(string style) {
            System.Drawing.Color? result = null;

            var backGroundPattern = new System.Text.RegularExpressions.Regex(@"BACKGROUND-COLOR:\s*(?<C>#[0-9a-fA-F]{6})", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var backMatch = backGroundPattern.Match(style);
            if (backMatch.Success) {
                var backGroup = backMatch.Groups["C"];
                if (backGroup.Success) {
                    System.Drawing.Color backColor = System.Drawing.ColorTranslator.FromHtml(backGroup.Value);
                    result = backColor;
                }

            }

            return result;
        }


        #region IDekursBlobConvertor Members

        /// <summary>
        /// DekursReader throws ArgumentException if the blob has no blank line before its HTML.
        /// FindBodyElement yields the same reader each time, positioned on each body element, and
        /// convert consumes that element's subtree before the search continues.
        /// </summary>
        public void Convert(IBlob blob, IPdfAppender pdf) {

            DekursReader reader = new DekursReader(blob);
            DekursReader.RecordInfo recInfo = reader.FindRecordInfo();
            foreach (SgmlReader sgmlReader in reader.FindBodyElement()) {
                convert(sgmlReader, recInfo, pdf);
            }
            // Dispose is called only after every body element has been written, so all records of
            // one blob go to the same builder output.
            builder.Dispose(pdf);

        }

        #endregion


        /// <summary>
        /// Возвращает использующийся в данный момент экземпляр класса, реализующего IValvivexRichTextWriter
        /// </summary>
        public IValvivexRichTextWriter Builder {
            get { return builder; }
        }
    }


}
