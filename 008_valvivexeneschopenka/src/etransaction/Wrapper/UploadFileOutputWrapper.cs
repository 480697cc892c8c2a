/*
 * Reply wrapper with only the common fields inherited from BaseWrapper.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class UploadFileOutputWrapper : BaseWrapper
    {
        public UploadFileOutputWrapper(JObject data) : base(data) { }
    }
}
