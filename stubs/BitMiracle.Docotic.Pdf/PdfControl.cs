// Stand-in for the form controls (PdfControl, PdfWidgetType, PdfTextBox, PdfCheckBox) of the commercial
// BitMiracle.Docotic.Pdf library, which cannot be had here. They write the field's dictionary through
// PDFsharp: a text box sets /V (viewers redraw it, /NeedAppearances), a check box sets /V and its widgets'
// /AS to the on-state named in the widget's /AP /N dictionary, or /Off.
using System.Collections.Generic;
using PdfSharp.Pdf;

namespace BitMiracle.Docotic.Pdf
{
    public enum PdfWidgetType
    {
        Text,
        CheckBox,
    }

    public abstract class PdfControl
    {
        internal readonly PdfDictionary Field;

        internal PdfControl(PdfDictionary field, string fullName)
        {
            Field = field;
            FullName = fullName;
        }

        public abstract PdfWidgetType Type { get; }

        public string FullName { get; }
    }

    public class PdfTextBox : PdfControl
    {
        readonly PdfDictionary form;

        internal PdfTextBox(PdfDictionary field, string fullName, PdfDictionary form) : base(field, fullName)
        {
            this.form = form;
        }

        public override PdfWidgetType Type => PdfWidgetType.Text;

        public string Text
        {
            get { return Field.Elements.GetString("/V"); }
            set
            {
                Field.Elements.SetString("/V", value ?? "");
                form.Elements.SetBoolean("/NeedAppearances", true);
            }
        }
    }

    public class PdfCheckBox : PdfControl
    {
        internal PdfCheckBox(PdfDictionary field, string fullName) : base(field, fullName)
        {
        }

        public override PdfWidgetType Type => PdfWidgetType.CheckBox;

        public bool Checked
        {
            get
            {
                string value = Field.Elements.GetName("/V");
                return value.Length > 0 && value != "/Off";
            }
            set
            {
                List<PdfDictionary> widgets = Widgets();
                Field.Elements.SetName("/V", value ? OnState(widgets[0]) : "/Off");
                foreach (PdfDictionary widget in widgets)
                    widget.Elements.SetName("/AS", value ? OnState(widget) : "/Off");
            }
        }

        // The widgets are the field's kids, or the field itself when field and widget are merged.
        List<PdfDictionary> Widgets()
        {
            var widgets = new List<PdfDictionary>();
            PdfArray kids = Field.Elements.GetArray("/Kids");
            if (kids != null)
                for (int i = 0; i < kids.Elements.Count; i++)
                    if (kids.Elements.GetDictionary(i) is PdfDictionary kid)
                        widgets.Add(kid);
            if (widgets.Count == 0)
                widgets.Add(Field);
            return widgets;
        }

        // The on-state is the name in /AP /N other than /Off; /Yes when the widget has no appearances.
        static string OnState(PdfDictionary widget)
        {
            PdfDictionary normal = widget.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N");
            if (normal != null)
                foreach (string key in normal.Elements.Keys)
                    if (key != "/Off")
                        return key;
            return "/Yes";
        }
    }
}
