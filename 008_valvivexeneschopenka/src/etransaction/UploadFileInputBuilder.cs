/*
 * Collects a file name, a pac value and the file content as strings, under "filename", "pac" and
 * "uploadfilecontent". The content is stored exactly as given, with no encoding applied here.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class UploadFileInputBuilder: GenericBuilder
    {

        internal string FileName
        {
            set
            {
                data["filename"] = new JValue(value);
            }
        }

        internal string Pac
        {

            set
            {
                data["pac"] = new JValue(value);
            }
        }

        internal string UploadFileContent
        {
            set
            {
                data["uploadfilecontent"] = new JValue(value);
            }
        }
    }
}
