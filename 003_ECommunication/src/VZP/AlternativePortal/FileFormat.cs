/*
 * Encoding of an alternative-portal file: plain text, Base64, or ZIP or GZIP variants of Base64.
 */
namespace ECommunication.VZP.AlternativePortal
{
	public enum FileFormat
	{
		TEXT,
		BASE64,
		ZIP_BASE64,
		GZIP_BASE64
	}

}
