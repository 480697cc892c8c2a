using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Base for the transaction input builders. Every setter writes one key into a shared JObject.
    /// </summary>
    internal class GenericBuilder
    {
        protected readonly JObject data = new JObject();

        /// <summary>
        /// Identif. ošetřujícího lékaře.
        /// </summary>
        internal string Prac
        {
            set
            {
                data["prac"] = new JValue(value);
            }
        }

        /// <summary>
        /// Pole obsahující seznam uživatelů, kterým se mají zpřístupnit připravené kalendáře. Sekvence je buď identifikátorů uživatelů v systému, nebo e-mailů neexistujících uživatelů, kteři budou pozváni
        /// </summary>
        internal JObject UsersJson
        {
            set
            {
                // The object is stored, not copied, so later changes the caller makes to it show
                // up in the request.
                data["usersJson"] = value;
            }
        }

        /// <summary>
        /// Identif. zaměstnance.
        /// </summary>
        internal string Zam
        {
            set
            {
                data["zam"] = new JValue(value);
            }
        }
    

        /// <summary>
        /// vrátí textovou podobu JObject data
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return data.ToString();
        }

        /// <summary>
        /// Returns the live JObject, so setters used after the build still change it.
        /// </summary>
        internal JObject BuildJson()
        {
            return data;
        }
    }
}
