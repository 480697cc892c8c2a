using System.Drawing;

namespace valvivex.import
{
    /// <summary>
    /// Druh záznamu v blobu: PXML programu PC DOKTOR nebo HTML dekurz zubaře (quoted-printable).
    /// </summary>
    public enum InputBlobType
    {
        PxmlPcDoktor = 0,
        HtmlDentist = 1,
    }

    /// <summary>
    /// Text záznamu.
    /// </summary>
    public interface IBlob
    {
        string Text { get; }
    }

    public class GenericBlob : IBlob
    {
        private readonly string text;

        public GenericBlob(string text)
        {
            this.text = text ?? "";
        }

        public string Text
        {
            get { return text; }
        }
    }

    /// <summary>
    /// Převod blobu záznamu do PDF přes IValvivexRichTextWriter.
    /// </summary>
    public interface IDekursBlobConvertor
    {
        void Convert(IBlob blob, IPdfAppender pdf);
    }

    /// <summary>
    /// Datum a čas záznamu dekurzu.
    /// </summary>
    public struct DocDate
    {
        public int Rok;
        public int Mesic;
        public int Den;
        public int Hodina;
        public int Minuta;

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2} {3}:{4:00}", Den, Mesic, Rok, Hodina, Minuta);
        }
    }

    public enum Align
    {
        L,
        C,
        R,
    }

    /// <summary>
    /// Zarovnání tabulátoru (hodnoty TOM).
    /// </summary>
    public enum TabAlign
    {
        tomAlignLeft = 0,
        tomAlignCenter = 1,
        tomAlignRight = 2,
        tomAlignDecimal = 3,
        tomAlignBar = 4,
    }

    public class TabInfo
    {
        public readonly int Index;
        public readonly float Position;
        public readonly TabAlign Align;

        public TabInfo(int index, float position, TabAlign align)
        {
            Index = index;
            Position = position;
            Align = align;
        }
    }

    public enum HtmlListType
    {
        UL,
        OL,
    }

    public enum TextRaiseType
    {
        None,
        SUB,
        SUP,
    }

    /// <summary>
    /// Styl písma textu.
    /// </summary>
    public interface ITextStyle
    {
        bool Bold { get; }
        bool Italic { get; }
        bool Underline { get; }
        bool Strike { get; }
        TextRaiseType Raise { get; }
        string Face { get; }
        /// <summary>Velikost v bodech; null výchozí.</summary>
        float? Size { get; }
        Color? Color { get; }
        Color? Background { get; }
    }
}
