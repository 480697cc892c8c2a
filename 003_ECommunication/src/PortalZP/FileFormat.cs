/*
 * Content encodings: plain text, Base64, and zip- or gzip-compressed Base64, numbered 0 to 3.
 */
namespace ECommunication.PortalZP
{
    public enum FileFormat
    {
        TEXT,
        BASE64,
        ZIP_BASE64,
        GZIP_BASE64
    }
}
