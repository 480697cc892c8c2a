// Stand-in for the AIS host's token service (valvivex.lib.Token.ITokenService), which in the practice
// program obtains the token from the vendor's server. Here the token is made locally (random value);
// the answer is the host's XML <data><token>...</token></data>.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security;
using valvivex.lib.Token;

namespace HostServices
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TokenService : ITokenService
    {
        private readonly string[] tokens = new string[2];

        /// <summary>Token issued before for that server, or a new one.</summary>
        public string DejToken(bool productionServer)
        {
            lock (tokens)
                return Answer(tokens[productionServer ? 1 : 0] ?? Issue(productionServer));
        }

        /// <summary>Always a new token.</summary>
        public string VyzadejToken(bool productionServer)
        {
            lock (tokens)
                return Answer(Issue(productionServer));
        }

        private string Issue(bool productionServer)
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return tokens[productionServer ? 1 : 0] = Convert.ToBase64String(bytes);
        }

        private static string Answer(string token) => "<data><token>" + SecurityElement.Escape(token) + "</token></data>";
    }
}
