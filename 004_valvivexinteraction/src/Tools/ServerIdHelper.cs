using System;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// ID cílového serveru služby z elementu ServerID vstupu.
    /// </summary>
    internal class ServerIdHelper : IDisposable
    {
        private Xml Input { get; set; }

        public ServerIdHelper(Xml input)
        {
            Input = input;
        }

        /// <summary>
        /// Without ServerID (or with a non-number) returns 1, the production server, and leaves
        /// useValvivexServer as it is. A ServerID (e.g. -2 for the dev server) is returned and
        /// sets useValvivexServer, so that the VALVIVEX server is told which server to invoke.
        /// </summary>
        public int GetServerID(ref bool useValvivexServer)
        {
            int? id = Input?.SelectSingleValue("ServerID").ToInt();
            if (id == null)
                return 1;

            useValvivexServer = true;
            return id.Value;
        }

        /// <summary>
        /// Kladná ID jsou ostré servery, ostatní testovací; podle toho se žádá token.
        /// </summary>
        public static bool IsProduction(int serverId) => serverId > 0;

        public void Dispose()
        {
            Input = null;
        }
    }
}
