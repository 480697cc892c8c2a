// Stand-in for PdfDocument and its save options of the commercial BitMiracle.Docotic.Pdf library, which
// cannot be had here. It opens the PDF with PDFsharp, lists the form's text boxes and check boxes by their
// full (dotted) names, and saves through PDFsharp; ProducePdfA only marks the file as PDF/A (SetPdfA).
using System;
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharpDocument = PdfSharp.Pdf.PdfDocument;

namespace BitMiracle.Docotic.Pdf
{
    public class PdfSaveOptions
    {
        public bool ProducePdfA { get; set; }
    }

    public class PdfDocument : IDisposable
    {
        const int RadioFlag = 1 << 15, PushbuttonFlag = 1 << 16;

        readonly PdfSharpDocument document;
        readonly List<PdfControl> controls = new List<PdfControl>();

        public PdfDocument(string fileName)
        {
            document = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify);
            PdfDictionary form = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            PdfArray fields = form?.Elements.GetArray("/Fields");
            if (fields != null)
                AddControls(form, fields, null, "", 0);
        }

        public PdfSaveOptions SaveOptions { get; } = new PdfSaveOptions();

        public IEnumerable<PdfControl> Controls => controls;

        public void Save(string fileName)
        {
            if (SaveOptions.ProducePdfA && !document.IsPdfA)
                document.SetPdfA();
            document.Save(fileName);
        }

        public void Dispose() => document.Dispose();

        // Walks the field tree; /FT and /Ff are inherited from the parent, terminal fields become controls.
        void AddControls(PdfDictionary form, PdfArray fields, string parentName, string parentType, int parentFlags)
        {
            for (int i = 0; i < fields.Elements.Count; i++)
            {
                PdfDictionary field = fields.Elements.GetDictionary(i);
                if (field == null)
                    continue;
                string name = field.Elements.GetString("/T");
                string fullName = parentName == null ? name : name.Length == 0 ? parentName : parentName + "." + name;
                string type = field.Elements.ContainsKey("/FT") ? field.Elements.GetName("/FT") : parentType;
                int flags = field.Elements.ContainsKey("/Ff") ? field.Elements.GetInteger("/Ff") : parentFlags;

                PdfArray kids = field.Elements.GetArray("/Kids");
                if (kids != null && HasChildFields(kids))
                    AddControls(form, kids, fullName, type, flags);
                else if (type == "/Tx")
                    controls.Add(new PdfTextBox(field, fullName, form));
                else if (type == "/Btn" && (flags & (RadioFlag | PushbuttonFlag)) == 0)
                    controls.Add(new PdfCheckBox(field, fullName));
            }
        }

        // Kids with a /T are fields; kids without one are the field's widgets.
        static bool HasChildFields(PdfArray kids)
        {
            for (int i = 0; i < kids.Elements.Count; i++)
                if (kids.Elements.GetDictionary(i)?.Elements.ContainsKey("/T") == true)
                    return true;
            return false;
        }
    }
}
