/*
 * Converts file content between raw bytes and the text form carried inside an XML message, for
 * each FileFormat value. GetContentFromXmlRawContent turns text into bytes and
 * GetXmlRawContentFromContent does the reverse. TEXT uses the given encoding, BASE64 uses plain
 * Base64, and GZIP_BASE64 uses gzip wrapped in Base64, so text written by one method reads back
 * through the other with the same format.
 */
using System;
using System.Text;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Helpers;
using ECommunication.Helpers;
using ECommunication.Properties;
using ECommunication.VZP.AlternativePortal.XML;

namespace ECommunication.VZP.AlternativePortal
{
	//#####################################################################################################################

	//#####################################################################################################################	

	internal static class Helper
	{
		//=================================================================================================================
		public static Byte[] GetContentFromXmlRawContent(string rawContent, FileFormat format, Encoding encoding)
		{
			// A null input is treated as empty, so BASE64 returns an empty array instead of
			// throwing.
			rawContent = rawContent ?? string.Empty;

			switch (format)
			{
				case FileFormat.TEXT:
					return encoding.GetBytes(rawContent);

				case FileFormat.BASE64:
					return Convert.FromBase64String(rawContent);

				case FileFormat.GZIP_BASE64:
					// Base64 is decoded first and the gzip payload expanded afterwards; ZIP_BASE64
					// follows the same order with zip.
					return CompressionHelper.UnGzip(Convert.FromBase64String(rawContent));

				case FileFormat.ZIP_BASE64:
					return CompressionHelper.UnZip(Convert.FromBase64String(rawContent));

				default:
					throw new NotSupportedException(string.Format(@"The file format '{0}' is not supported yet", format));
			}
		}
		//=================================================================================================================

		//=================================================================================================================
		public static string GetXmlRawContentFromContent(byte[] content, FileFormat format, Encoding encoding)
		{
			content = content ?? new Byte[0];

			switch (format)
			{
				case FileFormat.TEXT:
					return encoding.GetString(content);

				case FileFormat.BASE64:
					// InsertLineBreaks wraps the output every 76 characters, and
					// Convert.FromBase64String skips that whitespace when the text is read back.
					return Convert.ToBase64String(content, Base64FormattingOptions.InsertLineBreaks);

				case FileFormat.GZIP_BASE64:
					{
						content = CompressionHelper.Gzip(content);
						string rawContent = Convert.ToBase64String(content, Base64FormattingOptions.InsertLineBreaks);
						return rawContent;
					}
				// ZIP_BASE64 reaches this branch and throws.
				default:
					throw new NotSupportedException(string.Format(@"Support of the file format '{0}' is not implemented yet.", format));
			}
		}
		//=================================================================================================================
	}
}
