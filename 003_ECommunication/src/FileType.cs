/*
 * COM-visible enum with a fixed GUID for the kinds of submission file; CUSTOM, as member zero, is
 * the default value.
 */
using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Druh souboru podani.
    /// </summary>
    [ComVisible(true)]
    [Guid("4A6C8E02-1D3F-4B57-9E80-2C4A6E8F0B13")]
    public enum FileType
    {
        CUSTOM,
        KDAVKA,
        FDAVKA,
        IDAVKA,
        NDAVKA,
        REGISTRACE,
    }
}
