/*
 * Wraps a member JSON object and turns its "roles" array into RoleWrapper objects.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class MemberWrapper : BaseWrapper
    {
        public MemberWrapper(JObject data) : base(data)
        {
        }

        /// <summary>
        /// Builds a new array on every call, one wrapper per element in JSON order. An element that
        /// is not an object makes the cast throw InvalidCastException. This differs from the Links
        /// getters, which skip such elements.
        /// </summary>
        public RoleWrapper[] Roles
        {
            get
            {
                var roles = data["roles"] as JArray;

                if (roles != null)
                {
                    var result = new RoleWrapper[roles.Count];

                    for (int i = 0; i < roles.Count; i++)
                    {
                        result[i] = new RoleWrapper((JObject)roles[i]);
                    }

                    return result;
                }
                else
                {
                    // A missing or non-array "roles" gives an empty array, never null.
                    return new RoleWrapper[0];
                }
            }
        }
    }
}
