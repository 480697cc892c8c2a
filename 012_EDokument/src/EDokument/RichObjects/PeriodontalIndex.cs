/*
 * Prints an index reading as a heading with the subclass title and the date, then a two-row table
 * with sites in the first row and scores in the second. The five subclasses supply only the title
 * and the XML root name and share Date, Values and the printing code.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using valvivex.import;

namespace EDokument.RichObjects
{
    /// <summary>
    /// Parodontologický index: datum vyšetření a hodnoty podle místa (zub nebo sextant), tiskne se tabulkou.
    /// </summary>
    public abstract class PeriodontalIndex : IRichObject
    {
        public DateTime Date;

        [XmlElement("Value")]
        public List<IndexValue> Values = new List<IndexValue>();

        public class IndexValue
        {
            [XmlAttribute]
            public string Site;
            [XmlAttribute]
            public string Score;
        }

        protected abstract string Title { get; }

        public void AppendTo(IPdfAppender pdf)
        {
            // {1:d} formats Date as a short date in the current culture, so the time part is
            // dropped.
            pdf.Add(new Paragraph(string.Format("{0} ({1:d})", Title, Date), pdf.GetFont(FontMatcher.ConvertToITextStyle("B;"))));
            // There is one column per value but never fewer than one, so three values give three
            // columns and six cells, and an empty list gives one column holding a single "-" cell.
            PdfPTable table = new PdfPTable(Math.Max(1, Values.Count));
            Font font = pdf.GetFont(FontMatcher.ConvertToITextStyle("8;"));
            // The two loops must stay in this order and run over the same list, because cells fill
            // row by row and site i has to land above score i.
            foreach (IndexValue value in Values) table.AddCell(new Phrase(value.Site, font));
            foreach (IndexValue value in Values) table.AddCell(new Phrase(value.Score, font));
            if (Values.Count == 0) table.AddCell(new Phrase("-", font));
            pdf.Add(table);
        }
    }

    [XmlRoot("CpitnInfo")]
    public class CpitnInfo : PeriodontalIndex
    {
        protected override string Title { get { return "CPITN"; } }
    }

    [XmlRoot("PbiInfo")]
    public class PbiInfo : PeriodontalIndex
    {
        protected override string Title { get { return "PBI"; } }
    }

    [XmlRoot("ApiInfo")]
    public class ApiInfo : PeriodontalIndex
    {
        protected override string Title { get { return "API"; } }
    }

    [XmlRoot("ExudaceInfo")]
    public class ExudaceInfo : PeriodontalIndex
    {
        protected override string Title { get { return "Exsudace"; } }
    }

    [XmlRoot("GingivalRecessionInfo")]
    public class GingivalRecessionInfo : PeriodontalIndex
    {
        protected override string Title { get { return "Gingivální recese"; } }
    }
}
