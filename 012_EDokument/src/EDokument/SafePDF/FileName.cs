/*
 * Builds the output PDF name and folder for a document from its input data and storage settings.
 * GetNewFileName joins the creation date, fixed-width patient fields, the document type and a
 * short random suffix. It then strips diacritics and replaces characters not allowed in file
 * names. GetPathOutput picks a daily or monthly subfolder of the storage root. The two methods
 * share no state and can be called in any order.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using EDokument.InputData;
using EDokument.Configuration.XML;

namespace EDokument.SafePDF
{
    internal class FileName
    {
        XmlInputData xmlInputData;
        XmlWareHouse xmlWareHouse;

        internal FileName(XmlInputData xmlInputData, XmlWareHouse xmlWareHouse)
        {
            this.xmlInputData = xmlInputData;
            this.xmlWareHouse = xmlWareHouse;
        }

        internal string GetNewFileName()
        {
            StringBuilder filename = new StringBuilder();
            filename.Append(xmlInputData.Create.ToString("yyyyMMdd"));
            filename.Append("_");
            // The id is left-padded with zeros to nine characters and cut to nine, so 4217 becomes
            // 000004217. The text fields are right-padded with '_' and cut, so each segment has a
            // fixed width.
            filename.Append(xmlInputData.IdPac .ToString().Trim().PadLeft(9, '0').Substring(0,9));
            filename.Append("_");
            filename.Append(xmlInputData.InsurancePac.PadRight(10, '_').Substring(0, 10));
            filename.Append("_");
            filename.Append(xmlInputData.SurNamePac.PadRight(10, '_').Substring(0, 10));
            filename.Append("_");
            filename.Append(xmlInputData.ForeNamePac.PadRight(5, '_').Substring(0, 5));
            filename.Append("_");
            filename.Append(xmlInputData.DocType);
            filename.Append("_");
            // The first 8 characters of a GUID are hex digits, which makes names built from
            // identical data unlikely to clash.
            filename.Append(Guid.NewGuid().ToString().Substring(0, 8));
            filename.Append(".pdf");

            // FormD splits each accented letter into a base letter plus a combining mark. Dropping
            // the marks and recomposing turns Novák into Novak.
            string normalized = filename.ToString().Normalize(NormalizationForm.FormD);
            StringBuilder outputstr = new StringBuilder();
            for (int i = 0; i < normalized.Length; i++)
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(normalized[i]) != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    outputstr.Append(normalized[i]);
                }
            }
            string str = outputstr.ToString().Normalize(NormalizationForm.FormC);

            // Any remaining character that is invalid in a file name, such as a path separator
            // inside a field, becomes '_'.
            StringBuilder sbNameFull = new StringBuilder();
            foreach (char c in str.ToCharArray())
            {
                bool boolNameFileName = true;
                foreach (char c1 in Path.GetInvalidFileNameChars())
                {
                    if (c1 == c)
                    {
                        boolNameFileName = false;
                        break;
                    }
                }
                if (boolNameFileName == false)
                {
                    sbNameFull.Append('_');
                }
                else
                {
                    sbNameFull.Append(c);
                }
            }
            return sbNameFull.ToString();
        }

        internal string GetPathOutput()
        {
            StringBuilder pathOutput = new StringBuilder();
            // A FolderTree of DAY (case-insensitive, trimmed) gives an eight-digit yyyyMMdd folder
            // under AbsolutePath. Any other value gives a six-digit yyyyMM folder.
            pathOutput.Append(Path.Combine(xmlWareHouse.AbsolutePath, (xmlWareHouse.FolderTree.ToUpper().Trim() == "DAY" ? xmlInputData.Create.ToString("yyyyMMdd") : xmlInputData.Create.ToString("yyyyMM"))));
            return pathOutput.ToString();
        }
    }
}
