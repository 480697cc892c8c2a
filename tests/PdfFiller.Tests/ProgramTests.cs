/*
 * Checks that PdfFiller's Main, invoked by reflection with -src, -dest and one name=value
 * argument, writes that value into an AcroForm field of a PDF built here. MakeForm writes the
 * input form to a temp file. Fill runs Main, reopens the output, walks the /Fields tree by /T
 * names down through /Kids, and returns the field dictionary that the facts inspect for /V and
 * /AS. Both temp files are deleted whether or not Main or the lookup throws.
 */
using System;
using System.IO;
using System.Reflection;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace PdfFiller.Tests
{
    // Runs PdfFiller's Main as if the program were started, on a small form made here with PDFsharp:
    // a text field "Jmeno" under the parent field "osoba", and a check box "Souhlas" whose on-state is /Ja.
    public class ProgramTests
    {
        [Fact]
        public void FillsTextFieldByFullNameInAnyCase()
        {
            // The argument joins the parent and child names with a dot, in the opposite case to
            // both, so it passes only if Main matches fully qualified names case-insensitively.
            PdfDictionary field = Fill("OSOBA.jmeno=Jan Novák", "osoba", "Jmeno");
            Assert.Equal("Jan Novák", field.Elements.GetString("/V"));
        }

        [Fact]
        public void ChecksCheckBoxWithItsOnState()
        {
            // "true" is not a key of /AP /N, yet both the value and the appearance state are
            // expected to become /Ja, the only state other than /Off.
            PdfDictionary field = Fill("Souhlas=true", "Souhlas");
            Assert.Equal("/Ja", field.Elements.GetName("/V"));
            Assert.Equal("/Ja", field.Elements.GetName("/AS"));
        }

        static PdfDictionary Fill(string fieldArg, params string[] path)
        {
            string src = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            string dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            try
            {
                MakeForm(src);
                // Main is looked up as non-public static. Its one string[] goes inside an
                // object[], because Invoke spreads the outer array into the parameter list.
                Type program = Assembly.Load("PdfFiller").GetType("PdfFiller.Program");
                program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "-src=" + src, "-dest=" + dest, fieldArg } });

                // The using block disposes the reopened document before the finally block deletes
                // its file.
                using (PdfDocument saved = PdfReader.Open(dest, PdfDocumentOpenMode.Import))
                {
                    PdfArray fields = saved.Internals.Catalog.Elements.GetDictionary("/AcroForm").Elements.GetArray("/Fields");
                    PdfDictionary found = null;
                    // Each name selects one level: its match in the current array, whose /Kids
                    // become the array for the next name. For ("osoba", "Jmeno") the first pass
                    // finds the parent at top level and the second finds the text field among its
                    // kids. A name not found leaves found null, and the next line then throws
                    // NullReferenceException.
                    foreach (string name in path)
                    {
                        found = null;
                        for (int i = 0; i < fields.Elements.Count && found == null; i++)
                            if (fields.Elements.GetDictionary(i).Elements.GetString("/T") == name)
                                found = fields.Elements.GetDictionary(i);
                        fields = found.Elements.GetArray("/Kids");
                    }
                    return found;
                }
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup works even when Main
                // failed before writing dest.
                File.Delete(src);
                File.Delete(dest);
            }
        }

        static void MakeForm(string fileName)
        {
            using (var doc = new PdfDocument())
            {
                PdfPage page = doc.AddPage();

                // Field and widget share one dictionary. /T holds only the partial name, and the
                // full name comes from the /Parent link set below.
                PdfDictionary text = Add(doc, "/T", new PdfString("Jmeno"), "/FT", new PdfName("/Tx"),
                    "/Type", new PdfName("/Annot"), "/Subtype", new PdfName("/Widget"), "/Rect", Rect(doc, 700));
                PdfDictionary parent = Add(doc, "/T", new PdfString("osoba"), "/Kids", new PdfArray(doc, text.Reference));
                text.Elements["/Parent"] = parent.Reference;

                // The two empty streams give /AP /N its two states, /Ja for on and /Off for off.
                // The check box starts at /Off in both /V and /AS.
                PdfDictionary on = Add(doc), off = Add(doc);
                on.CreateStream(new byte[0]);
                off.CreateStream(new byte[0]);
                PdfDictionary normal = new PdfDictionary(doc);
                normal.Elements["/Ja"] = on.Reference;
                normal.Elements["/Off"] = off.Reference;
                PdfDictionary appearance = new PdfDictionary(doc);
                appearance.Elements["/N"] = normal;
                PdfDictionary check = Add(doc, "/T", new PdfString("Souhlas"), "/FT", new PdfName("/Btn"),
                    "/Type", new PdfName("/Annot"), "/Subtype", new PdfName("/Widget"), "/Rect", Rect(doc, 650),
                    "/V", new PdfName("/Off"), "/AS", new PdfName("/Off"), "/AP", appearance);

                // /Annots lists the widgets, while /Fields lists only top-level fields: the parent
                // instead of its kid, plus the check box.
                page.Elements["/Annots"] = new PdfArray(doc, text.Reference, check.Reference);
                doc.Internals.Catalog.Elements["/AcroForm"] = Add(doc, "/Fields", new PdfArray(doc, parent.Reference, check.Reference)).Reference;
                doc.Save(fileName);
            }
        }

        /// <summary>
        /// Takes alternating keys (strings) and values (PdfItems) and registers the dictionary as
        /// an indirect object so that its Reference can be linked elsewhere. An odd argument count
        /// indexes past the end.
        /// </summary>
        static PdfDictionary Add(PdfDocument doc, params object[] keysAndValues)
        {
            var dict = new PdfDictionary(doc);
            for (int i = 0; i < keysAndValues.Length; i += 2)
                dict.Elements[(string)keysAndValues[i]] = (PdfItem)keysAndValues[i + 1];
            doc.Internals.AddObject(dict);
            return dict;
        }

        /// <summary>
        /// A 200 by 20 box with lower-left corner (50, y); y = 700 and y = 650 keep the two widgets
        /// apart.
        /// </summary>
        static PdfArray Rect(PdfDocument doc, int y) =>
            new PdfArray(doc, new PdfInteger(50), new PdfInteger(y), new PdfInteger(250), new PdfInteger(y + 20));
    }
}
