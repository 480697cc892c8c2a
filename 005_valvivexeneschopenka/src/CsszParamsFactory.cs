/*
 * Bundles the user, the requested function and the application XML message that CsszMessageFactory
 * turns into a SOAP request; all three fields are readonly and set once by the constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class CsszParamsFactory: IDisposable
    {
        public readonly User user;
        public readonly CsszFunctionID csszFunctionId;
        public readonly System.Xml.XmlDocument appZprava;

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public CsszParamsFactory(User user, CsszFunctionID csszFunctionId, System.Xml.XmlDocument appZprava)
        {
            this.user = user;
            this.csszFunctionId = csszFunctionId;
            this.appZprava = appZprava;
        }

    }

}
