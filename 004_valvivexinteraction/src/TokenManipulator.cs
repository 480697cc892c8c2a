/*
 * Adapts an ITokenService so that callers get a bare token string. Each method asks the service
 * for a token document, parses it as XML and returns the text at data/token. A null or empty
 * response gives null, and any exception is logged and also gives null, so callers see null for
 * every failure.
 */
using valvivex.interaction.Tools;
using System;
using System.Xml;
using valvivex.lib.Token;
using valvivex.interaction.logger;

namespace valvivex.interaction
{
    internal class TokenManipulator : IDisposable
    {

        public ITokenService TokenService { get; private set; }

        public TokenManipulator(ITokenService tokenService)
        {
            TokenService = tokenService;
        }

        public string DejToken(bool productionServer)
        {
            string token = null;
            try
            {
                var sToken = TokenService.DejToken(productionServer);
                if (Tool.IsNullOrEmpty(sToken)) { return null; }
                var xToken = new Xml(sToken);
                // The path is relative to the document root, so a document without data/token
                // gives whatever SelectSingleValue returns for a missing node.
                token = xToken.SelectSingleValue("data/token");
            }
            catch (Exception ex) { Logger.Exception(ex, false); }
            return token;
        }

        public string VyzadejToken(bool productionServer)
        {
            string token = null;
            try
            {
                var sToken = TokenService.VyzadejToken(productionServer);
                if (Tool.IsNullOrEmpty(sToken)) { return null; }
                var xToken = new Xml(sToken);
                token = xToken.SelectSingleValue("data/token");
            }
            catch (Exception ex) { Logger.Exception(ex, false); }
            return token;
        }

        public void Dispose()
        {
            // Drops the service reference, so later calls on this instance fail inside the try
            // blocks and return null.
            TokenService = null;
        }
    }
}
