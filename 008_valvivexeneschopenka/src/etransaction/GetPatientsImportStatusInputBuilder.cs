/*
 * Sets the last import request id under the key "importRequestId", the same key that
 * ImportPatientsInputBuilder writes.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class GetPatientsImportStatusInputBuilder: GenericBuilder
    {
        internal string LastImportRequestId
        {

            set
            {
                data["importRequestId"] = new JValue(value);
            }
        }
    }
}
