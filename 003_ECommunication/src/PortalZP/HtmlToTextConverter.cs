/*
 * Converts HTML to plain text in fixed regex passes. First, simple replacements collapse
 * whitespace and drop comments. Next, the title and body are extracted. Known elements are then
 * rewritten through format templates from a lookup table, leftover tags are stripped, and entities
 * are replaced. Finally, blank lines are tidied. The three replacement tables are static and
 * filled once by the static constructor, and each template's {0} receives the element's inner
 * HTML.
 */
using System;
using System.Collections;
using System.Net;
using System.Text.RegularExpressions;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// HTML to plain text converter.
    /// </summary>
    internal static class HtmlToTextConverter
    {
        /// <summary>
        /// ToSearch is used as a case-insensitive regex pattern, not as literal text.
        /// </summary>
        class Replacement
        {
            public string ToSearch;
            public string ToReplace;
            public Replacement(string toSearch, string toReplace)
            {
                this.ToSearch = toSearch;
                ToReplace = toReplace;
            }
        }

        /// <summary>
        /// {0} is filled with a tag name. The \1 backreference requires a closing tag with the same
        /// name, and the lazy inner group stops at the first such closing tag.
        /// </summary>
        private const string HTML_TAG_NAMED = @"<\s*({0})(\s[^>]*)?>(?<innerHtml>[\s\S]*?)<\s*\/\s*\1\s*>";
        private const string HTML_TAG_ENCLOSED = @"<\s*(?<tag>[^>\s\/]+)(?<attrs>\s[^>]*)?>(?<innerHtml>[\s\S]*?)<\s*\/\s*\1\s*>";
        /// <summary>
        /// Matches an opening tag that needs no closing tag; innerHtml captures only the text up to
        /// the next '&lt;'.
        /// </summary>
        private const string HTML_TAG_OPEN = @"<\s*(?<tag>[^>\s\/]+)(?<attrs>\s[^>]*)?>(?<innerHtml>[^<]*)";

        private static ArrayList alSimpleReplacements;
        private static Hashtable htElementReplacements;
        private static ArrayList alEntities;

        static HtmlToTextConverter()
        {
            alSimpleReplacements = new ArrayList();
            htElementReplacements = new Hashtable();
            alEntities = new ArrayList();

            // simple replacements
            R("[\\r\\n]+", " ");
            R(@"\s+", " ");
            R("<\\s*!--[\\s\\S]*?--\\s*>", "");    // remove comments
            // head
            EL("script", "");
            EL("style", "");
            // headings
            EL("h1", "\r\n\r\n{0:U}\r\n\r\n");
            EL("h2", "\r\n\r\n{0:U}\r\n\r\n");
            EL("h3", "\r\n\r\n{0:U}\r\n\r\n");
            EL("h4", "\r\n\r\n{0:UC}\r\n\r\n");
            EL("h5", "\r\n\r\n{0:UC}\r\n\r\n");
            EL("h6", "\r\n\r\n{0:UC}\r\n\r\n");
            // inline text
            EL("b", "{0:U}");
            EL("i", "_{0}_");
            EL("ul", "\r\n\r\n{0}\r\n\r\n");
            EL("ol", "\r\n\r\n{0}\r\n\r\n");
            EL("table", "\r\n\r\n{0}\r\n\r\n");
            EL("th", "\t\t{0:U}\r\n");
            EL("tr", "\r\n{0}\r\n");
            EL("td", "\t\t{0}\r\n");
            // hr and br normally have no closing tag, so the open-tag pass handles them, and {0}
            // is the text that follows the tag.
            EL("hr", "\r\n-------------------------\r\n{0}");
            EL("p", "\r\n{0}\r\n");
            EL("br", "\r\n{0}");
            EL("li", "\t*{0}\r\n");
            // ignore ins
            EL("del", "");

            // entities
            E("&amp;", "&");
            E("&bull;", "*");
            E("&copy;", "(c)");
            E("&gt;", ">");
            E("&lt;", "<");
            E("&nbsp;", " ");
            E("&quot;", "\"");
            E("&reg;", "(R)");
            E("&trade;", "(tm)");
            E("&#8211;", "-");
            E("&#8217;", "'");
            E("&#8220;", "\"");
            E("&#8221;", "\"");
            E("&#8482;", "(tm)");
        }

        private static void R(string toSearch, string toReplace)
        {
            alSimpleReplacements.Add(new Replacement(toSearch, toReplace));
        }

        private static void E(string toSearch, string toReplace)
        {
            alEntities.Add(new Replacement(toSearch, toReplace));
        }

        private static void EL(string toSearch, string toReplace)
        {
            // Keys are stored in lower case and lookups lower-case the matched tag name, so tag
            // matching ignores case. Registering the same tag again overwrites its template.
            htElementReplacements[toSearch.ToLower()] = toReplace;
        }

        /// <summary>
        /// Converts html to plain text.
        /// </summary>
        public static string HtmlToText(string html, out string title)
        {
            // A null input gives a null title and a null result, not empty strings.
            if (html == null)
            {
                title = null;
                return null;
            }

            string text = "";

            // simple replacements
            Replacement[] replacements = (Replacement[])alSimpleReplacements.ToArray(typeof(Replacement));
            // Whitespace must be collapsed before the element pass. Otherwise the CRLFs inserted
            // by the templates would be collapsed away too.
            html = SimpleReplace(html, replacements);

            // title
            string sPattern = string.Format(HTML_TAG_NAMED, "title");
            Regex regex = new Regex(sPattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(html, 0);
            if (match.Success)
            {
                // The title is returned as raw inner HTML and does not go through the later
                // passes.
                title = match.Result("${innerHtml}");
            }
            else
            {
                title = null;
            }

            // body
            sPattern = string.Format(HTML_TAG_NAMED, "body");
            regex = new Regex(sPattern, RegexOptions.IgnoreCase);
            match = regex.Match(html, 0);
            if (match.Success)
            {
                // When no body element is found, the whole document, head included, goes through
                // the element passes.
                html = match.Result("${innerHtml}");
            }

            // block enclosed elements
            sPattern = HTML_TAG_ENCLOSED;
            regex = new Regex(sPattern, RegexOptions.IgnoreCase);
            int offset = 0;
            // Each match is spliced in place, and the search resumes at the match start so nested
            // tags inside the replacement are scanned again. For example, "<p><i>x</i></p>" first
            // becomes "\r\n<i>x</i>\r\n", and the rescan then turns "<i>x</i>" into "_x_".
            while ((match = regex.Match(html, offset)).Success)
            {
                // Tags without a template are unwrapped, which keeps their inner HTML and drops
                // only the tags.
                string replacement = (string)htElementReplacements[match.Result("${tag}").ToLower()];
                if (replacement == null)
                {
                    replacement = match.Result("${innerHtml}");
                }
                else
                {
                    // The inner HTML is passed as a format argument, so braces inside it are not
                    // read as placeholders; only the template is the format string.
                    replacement = string.Format(replacement, match.Result("${innerHtml}"));
                }

                html = html.Substring(0, match.Index) + replacement + html.Substring(match.Index + match.Length);

                offset = match.Index;
            }

            // open tags
            sPattern = HTML_TAG_OPEN;
            regex = new Regex(sPattern, RegexOptions.IgnoreCase);
            offset = 0;
            // This pass uses the same splice-and-rescan approach for tags that have no closing
            // tag. For example, "<br>next" becomes "\r\nnext".
            while ((match = regex.Match(html, offset)).Success)
            {
                string replacement = (string)htElementReplacements[match.Result("${tag}").ToLower()];
                if (replacement == null)
                {
                    replacement = match.Result("${innerHtml}");
                }
                else
                {
                    replacement = string.Format(replacement, match.Result("${innerHtml}"));
                }

                html = html.Substring(0, match.Index) + replacement + html.Substring(match.Index + match.Length);

                offset = match.Index;
            }

            // Strips whatever tags remain, such as stray closing tags left by the earlier passes.
            html = Regex.Replace(html, "<[^>]*>", string.Empty, RegexOptions.IgnoreCase);

            replacements = (Replacement[])alEntities.ToArray(typeof(Replacement));
            // The listed entities are replaced before HtmlDecode so they get ASCII substitutes,
            // e.g. &copy; becomes "(c)". HtmlDecode then handles every other entity.
            html = SimpleReplace(html, replacements);

            // decode html
            html = WebUtility.HtmlDecode(html);
            // remove empty lines
            html = Regex.Replace(html, "^\\s*?$", string.Empty, RegexOptions.Multiline);
            // remove extra new lines
            sPattern = @"(\r\n|\r|\n){3,}";
            // Runs of three or more line breaks shrink to one blank line, e.g. "a\r\n\r\n\r\nb"
            // becomes "a\r\n\r\nb".
            html = Regex.Replace(html, sPattern, "\r\n\r\n", RegexOptions.Multiline);
            html = html.Trim();

            text += html;

            return text;
        }

        private static string SimpleReplace(string source, params Replacement[] replacements)
        {
            foreach (Replacement r in replacements)
            {
                // A new case-insensitive Regex is built for every pattern on each call.
                Regex regex = new Regex(r.ToSearch, RegexOptions.IgnoreCase);
                Match match;
                int offset = 0;
                while ((match = regex.Match(source, offset)).Success)
                {
                    string replacement = r.ToReplace;

                    source = source.Substring(0, match.Index) + replacement + source.Substring(match.Index + match.Length);

                    // The search resumes after the inserted text, so a replacement is not matched
                    // again. For example, \s+ replaced by " " does not rematch the single space it
                    // has just written.
                    offset = match.Index + replacement.Length;
                }
            }

            return source;
        }
    }
}
