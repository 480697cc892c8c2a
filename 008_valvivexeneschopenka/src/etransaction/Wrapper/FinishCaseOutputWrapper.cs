/*
 * Reply wrapper carrying only BaseWrapper's shared error, exception and message fields.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class FinishCaseOutputWrapper : BaseWrapper
    {
        public FinishCaseOutputWrapper(JObject data) : base(data) { }
    }
}
