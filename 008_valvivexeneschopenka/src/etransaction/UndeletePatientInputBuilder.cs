/*
 * Writes a patient id under "id" and a pac value under "pac". Each set overwrites the earlier
 * value for its key.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class UndeletePatientInputBuilder: GenericBuilder
    {

        /// <summary>
        /// Id pacienta.
        /// </summary>
        internal string Id
        {

            set
            {
                data["id"] = new JValue(value);
            }
        }

        internal string Pac
        {

            set
            {
                data["pac"] = new JValue(value);
            }
        }
    }
}
