/*
 * Holds tooth states keyed by tooth number, read from XML, and prints them as a caption and a
 * 16-column, two-row table. Teeth 11-28 go in the first row and 31-48 in the second, and each cell
 * shows the number with any recorded state below it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using valvivex.import;

namespace EDokument.RichObjects
{
    /// <summary>
    /// Zubní kříž jako data: stav zubů podle čísla (11-48), tiskne se jako kříž čtyř kvadrantů.
    /// </summary>
    [XmlRoot("DentalCrossData")]
    public class DentalCrossData : IRichObject
    {
        public string Caption;

        [XmlElement("Tooth")]
        public List<Tooth> Teeth = new List<Tooth>();

        public class Tooth
        {
            [XmlAttribute]
            public int Number;
            [XmlAttribute]
            public string State;
        }

        public void AppendTo(IPdfAppender pdf)
        {
            pdf.Add(new Paragraph(Caption ?? "Zubní kříž", pdf.GetFont(FontMatcher.ConvertToITextStyle("B;"))));
            PdfPTable table = new PdfPTable(16);
            table.WidthPercentage = 100;
            // Each row runs 18 down to 11 then 21 up to 28, or 48 down to 41 then 31 up to 38, so
            // only these 32 numbers are printed and any other Number in Teeth never appears.
            int[][] rows =
            {
                new[] { 18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28 },
                new[] { 48, 47, 46, 45, 44, 43, 42, 41, 31, 32, 33, 34, 35, 36, 37, 38 },
            };
            Font font = pdf.GetFont(FontMatcher.ConvertToITextStyle("8;"));
            foreach (int[] row in rows)
            {
                foreach (int number in row)
                {
                    // With duplicate numbers the first entry wins, and a tooth with no entry gets
                    // a cell holding only its number.
                    Tooth tooth = Teeth.FirstOrDefault(t => t.Number == number);
                    table.AddCell(new Phrase(number + "\n" + (tooth == null ? "" : tooth.State), font));
                }
            }
            pdf.Add(table);
        }
    }
}
