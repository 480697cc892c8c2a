/*
 * Turns an exception chain into JSON under the key "exception", with each inner exception nested
 * as "innerexception" inside its outer one.
 */
using System;
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class ExceptionOutputBuilder : GenericBuilder
    {

        internal Exception Exception
        {
            set
            {
                // For example, an InvalidOperationException wrapping an IOException gives
                // exception{type InvalidOperationException, message, innerexception{type
                // IOException, message}}. Types use the short class name.
                Exception ex = value;
                JObject exObj = new JObject();
                exObj["type"] = ex.GetType().Name;
                exObj["message"] = ex.Message;
                data["exception"] = exObj;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    JObject innerExObj = new JObject();
                    innerExObj["type"] = ex.GetType().Name;
                    innerExObj["message"] = ex.Message;
                    exObj["innerexception"] = innerExObj;
                    exObj = innerExObj;
                }
            }
        }
    }
}
