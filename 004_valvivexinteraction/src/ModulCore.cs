using System.Runtime.InteropServices;
using valvivex.interaction.Tools;

namespace valvivex.interaction
{
    /// <summary>
    /// Jádro modulu - údaje o serveru z initializeDoc
    /// </summary>
    [ComVisible(false)]
    public class ModulCore : IServerIDInitializeDoc
    {
        public InitializeDocW initializeXml { get; private set; }

        public string ClientVer { get; }

        public ModulCore(string clientVer)
        {
            ClientVer = clientVer;
        }

        /// <summary>
        /// Null until Initialize has been called.
        /// </summary>
        public string ServerName => initializeXml?.ServerName;

        public string ServerPort => initializeXml?.ServerPort;

        /// <summary>
        /// Throws ArgumentException when aisDb/aisType is missing.
        /// </summary>
        public string AisType => initializeXml.AisType;

        /// <summary>
        /// 	Načtení XML initializeDoc
        /// </summary>
        internal void Initialize(System.Xml.XmlElement initializeDoc)
        {
            this.initializeXml = new InitializeDocW(initializeDoc);
        }
    }
}
