using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Druh FDAVKA (fakturacni davky) podani.
    /// </summary>
    [ComVisible(true)]
    [Guid("9C1E5A73-4D2B-4F86-B3A0-6E8D2C4F7B15")]
    public enum FDavkaType
    {
        Undefined,
        NO_FDAVKA,
        FDAVKA_FVD,
        FDAVKA_FZ,
    }
}
