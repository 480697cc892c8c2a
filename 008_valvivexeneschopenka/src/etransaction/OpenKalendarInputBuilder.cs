/*
 * Collects the activity, appointment id, calendar id, date-time and pac values for OpenKalendar
 * into the inherited JSON object, each under its lowercase key. Each value is stored as the string
 * given, so the date-time keeps whatever format the caller supplies.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Poskytuje služby pro zostavení dat pro transakci OpenKalendar
    /// </summary>
    internal class OpenKalendarInputBuilder: GenericBuilder
    {
        internal string Activity
        {
            set
            {
                data["activity"] = new JValue(value);
            }
        }

        /// <summary>
        /// The key is written exactly as "appoinid".
        /// </summary>
        internal string AppoinId
        {
            set
            {
                data["appoinid"] = new JValue(value);
            }
        }

        internal string CalenId
        {
            set
            {
                data["calenid"] = new JValue(value);
            }
        }

        internal string Datetime
        {
            set
            {
                data["datetime"] = new JValue(value);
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
