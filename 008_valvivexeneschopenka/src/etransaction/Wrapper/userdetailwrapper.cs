/*
 * Reads a user's details from camel-case JSON keys, plus an optional nested member object. Values
 * are returned as text, or null when their keys are missing.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class UserDetailWrapper : BaseWrapper
    {
        public UserDetailWrapper(JObject data) : base(data)
        {
        }
        /// <summary>
        /// Returned as the JSON value's text, not parsed to a bool, so callers compare strings.
        /// </summary>
        public string Approved
        {
            get
            {
                return data["approved"]?.ToString();
            }
        }

        public string Email
        {
            get
            {
                return data["email"]?.ToString();
            }
        }

        public string FirstName
        {
            get
            {
                return data["firstName"]?.ToString();
            }
        }

        public string Id
        {
            get
            {
                return data["id"]?.ToString();
            }
        }

        public string LastName
        {
            get
            {
                return data["lastName"]?.ToString();
            }
        }

        /// <summary>
        /// Looks up "member" twice: once to test that it is a JSON object, once to wrap it. Null
        /// when it is missing or not an object.
        /// </summary>
        public MemberWrapper Member
        {
            get
            {
                return data["member"] as JObject != null ? new MemberWrapper((JObject)data["member"]) : null;
            }
        }

        public string Phone
        {
            get
            {
                return data["phone"]?.ToString();
            }
        }
    }
}
