using System;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Obsah localStorage stránky lékových interakcí, sestavený ze vstupu.
    /// </summary>
    internal class LocalStorage : IDisposable
    {
        private Xml Input { get; set; }

        public LocalStorage(Xml input)
        {
            Input = input;
        }

        /// <summary>
        /// &lt;localStorage&gt; with drugs (JSON text), allowLio, token, stateDrugCode; see JsonBuilder.
        /// </summary>
        public Xml CreateLocalStorageLIO(int testServerId) => Create(testServerId);

        public Xml CreateLocalStorageOneToMany(int testServerId) => Create(testServerId);

        /// <summary>
        /// Without a Token in the input the token of the host's token service is put in. The
        /// input is emptied by JsonBuilder.
        /// </summary>
        private Xml Create(int testServerId)
        {
            if (!Input.IsEmpty && Input.SelectSingleValue("Token").IsNullOrEmpty() && ComStarter.TokenService != null)
            {
                using (TokenManipulator tokenManipulator = new TokenManipulator(ComStarter.TokenService))
                {
                    string token = tokenManipulator.DejToken(ServerIdHelper.IsProduction(testServerId));
                    if (token.IsNotNullOrEmpty())
                        Input.DocumentElement.AppendChild(Input.CreateElement("Token")).InnerText = token;
                }
            }

            return new Xml(valvivex.Tools.JsonTool.JsonToXmlStr(JsonBuilder.ConvertCodeToJson(Input, ComStarter.TokenService), "localStorage"));
        }

        public void Dispose()
        {
            Input = null;
        }
    }
}
