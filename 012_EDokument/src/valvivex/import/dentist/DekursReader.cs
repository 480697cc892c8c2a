/*
 * Separates the HTML part of a dentist record blob from its header lines and reads values from it.
 * The constructor skips lines up to the first empty one and decodes the rest from quoted-printable
 * into DekurzHtml. FindRecordInfo and FindBodyElement each parse that string again with their own
 * SgmlReader. The first collects the date, patient and author from elements identified by id; the
 * second yields a reader on each element with id "general", which DumpDentist and the dentist
 * convertor consume. A date carried by a DentistRecordBlob overrides the one in the HTML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;

using Sgml;
using System.Xml;

using BS = System.Diagnostics.BooleanSwitch;

namespace valvivex.import.dentist {
    public class DekursReader {
        /// <summary>
        /// Each BooleanSwitch is created with a default value of "1", so it counts as enabled
        /// unless configuration sets it otherwise. Only ssIntfData drives the trace output in
        /// FindBodyElement.
        /// </summary>
        private static BS ssIntf = new BS(typeof(DekursReader).Name, "Protokoluje rozhranni " + typeof(DekursReader).ToString(), "1");
        private static BS ssIntfData = new BS(typeof(DekursReader).Name + "Data", "Protokoluje data pro rozhranni " + typeof(DekursReader).ToString(), "1");

        /// <summary>
        /// Always non-null once the constructor has finished, because the constructor throws
        /// otherwise.
        /// </summary>
        private string dekurzHtml;
        /// <summary>
        /// Null when the blob passed in is some other IBlob, in which case the date comes from the
        /// HTML.
        /// </summary>
        private DentistRecordBlob rawDentistBlob;

        public string DekurzHtml {
            get { return dekurzHtml; }
        }

        /// <summary>
        /// Line endings are first normalised to "\n", and "=\n" soft breaks are removed. A result
        /// of three characters or fewer is returned unchanged. Longer text is scanned character by
        /// character, and every "=XY" with two hex digits queues one byte. Consecutive queued bytes
        /// are decoded together as UTF-8 when an ordinary character follows or at the end. This
        /// lets a multi-byte sequence such as "=C3=A9" become a single character rather than two
        /// broken ones.
        /// </summary>
        private static string FromQuotedPrintable(string inString) {

            //vyhrazené znaky -> rozdělí vstupní string s regulárním výrazem podle znaku "="
            // regulárním výrazem kombinujícím buď [=řeťezec_8-hex][==]
            string outString = null;
            //vyřeš problémy s odřádkováním -> převeď konce řádků na speciální znak a převeď soft break na ""
            string parsedInput = inString.Replace("\r\n", "\n").Replace("=\n", "");
            if (parsedInput.Length > 3) {
                outString = "";
                Queue<Byte> westernByteList = new Queue<byte>();
                //Browse the html in quoted printable
                int i = 0;
                while (i < parsedInput.Length) {
                    string charactor = parsedInput.Substring(i, 1);
                    //Handle target charactor string "="
                    if (charactor.Equals("=") && i + 2 < parsedInput.Length) {
                        string possibleByte = parsedInput.Substring(i + 1, 2);
                        // The two characters are upper-cased before matching, so lower-case hex
                        // such as "=c3" is also accepted.
                        Match match = Regex.Match(possibleByte.ToUpper(), "^[A-F|0-9]+[A-F|0-9]+$");
                        //Bingoo -> find special mark "=[string_8-hex]"
                        if (match.Success) {
                            westernByteList.Enqueue(Convert.ToByte(possibleByte, 16));
                            i = i + 3; //"=[string_8-hex]"
                            continue;
                        }
                        //Wonderfull -> find special mark "=="
                        else {
                            // An "=" not followed by hex is copied as is and only one position is
                            // consumed, so "==41" outputs "=" and then decodes "=41" as a byte.
                            outString += charactor;
                            i = i + 1; //"="
                            continue;
                        }
                    } else {
                        //Only not targeted charactor or not charactor rest
                        if (westernByteList.Count > 0 && !charactor.Equals("=")) {
                            outString += System.Text.Encoding.UTF8.GetString(westernByteList.ToArray());
                            westernByteList.Clear();
                        }
                        outString += charactor;
                        i = i + 1; //"x"
                        continue;
                    }
                }
                // Flushes bytes still queued when the input ends with escapes, for example
                // "...=C3=A9".
                if (westernByteList.Count > 0) {
                    outString += System.Text.Encoding.UTF8.GetString(westernByteList.ToArray());
                    westernByteList.Clear();
                }
            } else {
                outString = parsedInput;
            }
            return outString;
        }


        /// <summary>
        /// Header lines are read until the first empty line, and everything after it is treated as
        /// the quoted-printable HTML. If no empty line exists, dekurzHtml stays null and an
        /// ArgumentException is thrown.
        /// </summary>
        public DekursReader(IBlob blob) {
            rawDentistBlob = blob as DentistRecordBlob;
            using (StringReader reader = new StringReader(blob.Text)) {
                string line;
                while ((line = reader.ReadLine()) != null) {
                    if (line.Equals(string.Empty)) {
                        string html = reader.ReadToEnd();
                        dekurzHtml = FromQuotedPrintable(html);
                        break;
                    }
                }
            }
            if (dekurzHtml == null) {
                throw new ArgumentException("Předaný rawDentistBlob neobsahuje správně zaformátovaný html blob.", "rawDentistBlob");
            }
        }


        #region IDekursDbBlobReader Members

        /// <summary>
        /// Fills RecordInfo from elements whose id attribute is "datum", "pacient" or "lekar".
        /// ReadElementContentAsString already moves the reader past the element, so those branches
        /// use continue to skip the extra Read at the loop end. Fields that are not found keep
        /// their defaults: null strings and a default DocDate.
        /// </summary>
        public DekursReader.RecordInfo FindRecordInfo() {
            RecordInfo ri = default(RecordInfo);
            SgmlReader htmlReader = new SgmlReader();
            htmlReader.DisableLazyLoadDtd = true;
            htmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.Significant;
            htmlReader.InputStream = new StringReader(dekurzHtml);
            htmlReader.Read();
            while (!htmlReader.EOF) {
                if (htmlReader.NodeType == System.Xml.XmlNodeType.Element) {
                    string idValue = htmlReader.GetAttribute("id");
                    switch (idValue) {
                        case "datum":
                            // When the blob carries its own date, that date wins, and the "datum"
                            // element is passed over with a normal Read.
                            if (rawDentistBlob != null && rawDentistBlob.Datum.HasValue) {
                                ri.Datum = rawDentistBlob.Datum.Value;
                            } else {
                                string dateValue = htmlReader.ReadElementContentAsString();// v source je HTML entita &nbsp;
                                // Accepts day, month and year separated by dots with at most one
                                // whitespace character on each side, so "5. 1. 2011" gives Den 5,
                                // Mesic 1, Rok 2011. The numbers are not checked for a valid
                                // calendar date.
                                Match datumMatch = new Regex(@"(?<D>[0-9]+)\s?\.\s?(?<M>[0-9]+)\s?\.\s?(?<R>[0-9]+)").Match(dateValue);
                                if (!datumMatch.Success) {
                                    throw new ArgumentException(string.Format("Nebylo možné \"{0}\" převést na datum", dateValue));
                                }
                                ri.Datum.Den = int.Parse(datumMatch.Groups["D"].Value);
                                ri.Datum.Mesic = int.Parse(datumMatch.Groups["M"].Value);
                                ri.Datum.Rok = int.Parse(datumMatch.Groups["R"].Value);
                                continue;
                            }
                            break;
                        case "pacient":
                            ri.Pacient = htmlReader.ReadElementContentAsString();
                            continue;
                        case "lekar":
                            ri.Autor = htmlReader.ReadElementContentAsString();
                            continue;
                    }
                }
                htmlReader.Read();
            }
            return ri;
        }

        /// <summary>
        /// Starts parsing at the first tag whose text contains id=general, with or without quotes,
        /// so anything before it is never read. The iterator runs lazily: the ArgumentException for
        /// a missing tag is raised on the first MoveNext, not when the method is called. The reader
        /// yielded is shared, and whatever the caller reads from it moves the loop forward.
        /// </summary>
        public IEnumerable<SgmlReader> FindBodyElement() {
            Regex html = new Regex("\\<[^>]*id=[\"']?general[\"'\\s>]", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = html.Match(dekurzHtml);
            if (match.Success == false) {
                throw new ArgumentException("V zadaném html nebyl nalezen tag <SPAN id=\"general\"", "dekurzHtml");
            }

            string adjustedInput = dekurzHtml.Substring(match.Index);
            Trace.WriteLineIf(ssIntfData.Enabled, adjustedInput);
            SgmlReader reader = new SgmlReader();
            reader.DisableLazyLoadDtd = true;
            reader.WhitespaceHandling = System.Xml.WhitespaceHandling.Significant;
            reader.InputStream = new StringReader(adjustedInput);
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                    string idValue = reader.GetAttribute("id");
                    if (idValue == "general") {
                        yield return reader;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Holds blob text together with an optional date. FindRecordInfo prefers that date over
        /// the date found in the HTML.
        /// </summary>
        public class DentistRecordBlob : IBlob {
            private string text;
            private DocDate? datum;
            public string Text {
                get { return text; }
            }
            public DocDate? Datum {
                get { return datum; }
            }
            public DentistRecordBlob(string text, DocDate? datum) {
                this.text = text;
                this.datum = datum;
            }
        }


        /// <summary>
        /// Returns the outer XML of the last "general" element found. It returns null if the marker
        /// tag is found but no matching element is read, and FindBodyElement throws if the marker
        /// is absent.
        /// </summary>
        public string DumpDentist() {
            string rawdata = null;
            foreach (SgmlReader reader in this.FindBodyElement()) {
                rawdata = reader.ReadOuterXml();
            }
            return rawdata;
        }

        /// <summary>
        /// Filled by FindRecordInfo; Autor and Datum are used for the record header and the
        /// signature in the dentist convertor.
        /// </summary>
        public struct RecordInfo {
            public string Pacient;
            public DocDate Datum;
            public string Autor;
        }
    }
}
