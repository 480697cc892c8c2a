/*
 * Describes text styles for import. TextStyleChange holds what one HTML element sets, and
 * ResultTextStyleChange merges an array of such changes into one ITextStyle. FontMatcher parses a
 * PXML font string into an ITextStyle, and WebTokenizer decodes HTML entities. In the merged style
 * a flag is on when any change sets it. Raise, face, size and colours come from the first change
 * in the array that sets them, so the top of the stack must be at index 0.
 */
using System.Drawing;
using System.Linq;

namespace valvivex.import
{
    /// <summary>
    /// Změna stylu jedním HTML elementem (B, STRONG, U, EM, DEL, STRIKE, SUB, SUP, FONT).
    /// </summary>
    public struct TextStyleChange
    {
        public string ElementName;
        public bool STRONG;
        public bool U;
        public bool EM;
        public bool STRIKE;
        public TextRaiseType TextRaise;
        public Color? FONTcolor;
        public string FONTface;
        public int? FONTsize;
        public Color? FONTbackground;
    }

    /// <summary>
    /// Výsledný styl ze zásobníku změn (vrchol zásobníku je první a má přednost).
    /// </summary>
    public struct ResultTextStyleChange : ITextStyle
    {
        private readonly TextStyleChange[] changes;

        /// <summary>
        /// A null array is replaced by an empty one, so every property resolves to "not set".
        /// </summary>
        public ResultTextStyleChange(TextStyleChange[] changes)
        {
            this.changes = changes ?? new TextStyleChange[0];
        }

        /// <summary>
        /// A default(ResultTextStyleChange) skips the constructor and leaves changes null, so this
        /// falls back to an empty array again.
        /// </summary>
        private TextStyleChange[] all
        {
            get { return changes ?? new TextStyleChange[0]; }
        }

        public bool Bold { get { return all.Any(c => c.STRONG); } }
        public bool Italic { get { return all.Any(c => c.EM); } }
        public bool Underline { get { return all.Any(c => c.U); } }
        public bool Strike { get { return all.Any(c => c.STRIKE); } }
        /// <summary>
        /// FirstOrDefault on the enum yields None when no change raises; for example raises [None,
        /// SUP, SUB] give SUP.
        /// </summary>
        public TextRaiseType Raise { get { return all.Select(c => c.TextRaise).FirstOrDefault(r => r != TextRaiseType.None); } }
        public string Face { get { return all.Select(c => c.FONTface).FirstOrDefault(f => f != null); } }
        /// <summary>
        /// FONTsize is int? and is widened to float?; when no change has a size, FirstOrDefault
        /// returns null.
        /// </summary>
        public float? Size { get { return all.Select(c => (float?)c.FONTsize).FirstOrDefault(s => s.HasValue); } }
        public Color? Color { get { return all.Select(c => c.FONTcolor).FirstOrDefault(c => c.HasValue); } }
        public Color? Background { get { return all.Select(c => c.FONTbackground).FirstOrDefault(c => c.HasValue); } }

        public bool IsEmpty
        {
            // An empty or default value is empty, because every property then falls back to false,
            // None or null.
            get { return !Bold && !Italic && !Underline && !Strike && Raise == TextRaiseType.None && Face == null && Size == null && Color == null && Background == null; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ResultTextStyleChange)) return false;
            ResultTextStyleChange o = (ResultTextStyleChange)obj;
            // Compares the resolved values, not the arrays, so two different stacks that resolve
            // to the same style are equal.
            return Bold == o.Bold && Italic == o.Italic && Underline == o.Underline && Strike == o.Strike && Raise == o.Raise
                && Face == o.Face && Size == o.Size && Color == o.Color && Background == o.Background;
        }

        public override int GetHashCode()
        {
            // Only the flags and the raise are hashed, and Equals also compares them, so equal
            // values get equal hashes even though face, size and colours are left out.
            return (Bold ? 1 : 0) | (Italic ? 2 : 0) | (Underline ? 4 : 0) | (Strike ? 8 : 0) | ((int)Raise << 4);
        }
    }

    /// <summary>
    /// Styl písma zadaný v PXML atributem font: "[B][I][U][S]velikost;název", např. "BI12;Arial".
    /// </summary>
    public class FontMatcher : ITextStyle
    {
        public bool Bold { get; private set; }
        public bool Italic { get; private set; }
        public bool Underline { get; private set; }
        public bool Strike { get; private set; }
        public TextRaiseType Raise { get { return TextRaiseType.None; } }
        public string Face { get; private set; }
        public float? Size { get; private set; }
        public Color? Color { get; private set; }
        public Color? Background { get { return null; } }

        public static ITextStyle ConvertToITextStyle(string fontPrefixed)
        {
            FontMatcher style = new FontMatcher();
            // Splits at the first ';' only, so the face may itself contain ';'; for example
            // "BI12;Arial" gives prefix "BI12" and face "Arial".
            string[] parts = (fontPrefixed ?? "").Split(new char[] { ';' }, 2);
            string prefix = parts[0];
            int i = 0;
            // Leading letters are flags; letters other than B, I, U and S are skipped, and i stops
            // at the first non-letter, where the size begins.
            for (; i < prefix.Length && char.IsLetter(prefix[i]); i++)
            {
                switch (char.ToUpperInvariant(prefix[i]))
                {
                    case 'B': style.Bold = true; break;
                    case 'I': style.Italic = true; break;
                    case 'U': style.Underline = true; break;
                    case 'S': style.Strike = true; break;
                }
            }
            float size;
            // With invariant culture "U10.5" gives 10.5; an empty or unparsable rest leaves Size
            // null.
            if (float.TryParse(prefix.Substring(i), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size))
            {
                style.Size = size;
            }
            // A missing or whitespace-only face leaves Face null, which means the default.
            if (parts.Length > 1 && parts[1].Trim().Length > 0)
            {
                style.Face = parts[1].Trim();
            }
            return style;
        }
    }

    /// <summary>
    /// Text uložený webově (HTML entity) převede na prostý text.
    /// </summary>
    public static class WebTokenizer
    {
        public static string FromWebEncoded(string text)
        {
            // A null input decodes to an empty string.
            return System.Net.WebUtility.HtmlDecode(text ?? "");
        }
    }
}
