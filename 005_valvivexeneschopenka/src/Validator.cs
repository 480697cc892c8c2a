/*
 * Runs XSD validation on the input stream and yields each reported item; because the method is an
 * iterator, validation starts only when enumeration begins.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Validator
    {
        public static IEnumerable<IValidationItem> ValidateFormNative(Stream saInput)
        {
            XmlDocument doc;
            IEnumerable<XsdVerificationItem> items = XsdVerificationTool.Validate(saInput, out doc);
            foreach(var i in items)
                yield return i;
            // Clearing the parsed document runs only once the caller has enumerated every item.
            doc?.RemoveAll();
        }
    }
}
