using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace valvivex.lib.Token
{
    /// <summary>
    ///     Udaje tokenu hostitele: token je JWT (hlavicka.data.podpis); z dat (JSON) se cte corporateAccountSapId.
    ///     Token, ktery neni JWT, zadne udaje nenese.
    /// </summary>
    public class TokenReader
    {
        public TokenReader(string token)
        {
            Token = token;
            string[] parts = (token ?? String.Empty).Split('.');
            if (parts.Length == 3)
            {
                try
                {
                    string b64 = parts[1].Replace('-', '+').Replace('_', '/');
                    b64 = b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '=');
                    Payload = Encoding.UTF8.GetString(Convert.FromBase64String(b64));
                }
                catch (FormatException)
                {
                    Payload = null;
                }
            }
        }

        public string Token { get; private set; }

        /// <summary>Data tokenu (JSON), null u tokenu, ktery neni JWT.</summary>
        public string Payload { get; private set; }

        public string CorporateAccountSapId
        {
            get
            {
                if (Payload == null)
                {
                    return null;
                }
                Match m = Regex.Match(Payload, "\"corporateAccountSapId\"\\s*:\\s*\"?([^\",}]*)");
                return m.Success && m.Groups[1].Value.Length > 0 ? m.Groups[1].Value : null;
            }
        }
    }

    public static class TokenServiceExtensions
    {
        /// <summary>
        ///     Precte udaje tokenu z odpovedi DejToken/VyzadejToken (XML data/token) nebo z holeho tokenu.
        /// </summary>
        public static TokenReader Parse(this ITokenService tokenService, string token)
        {
            if (String.IsNullOrWhiteSpace(token))
            {
                return null;
            }
            string value = token.Trim();
            if (value.StartsWith("<"))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                XmlNode node = doc.SelectSingleNode("//token");
                value = node == null ? null : node.InnerText;
            }
            return value == null ? null : new TokenReader(value);
        }
    }
}
