/*
 * Reply wrapper with only BaseWrapper's common error, exception and message fields.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class DeleteEreceptOutputWrapper : BaseWrapper
    {
        public DeleteEreceptOutputWrapper(JObject data) : base(data) { }
    }
}
