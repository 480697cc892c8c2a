using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Portal, kterym se podani posila.
    /// </summary>
    [ComVisible(true)]
    [Guid("2B7D4F91-6C3A-4E58-9D1F-7A0C5E3B8D26")]
    public enum PortalType
    {
        PortalZP,
        SOLBEDEX,
        VZP,
        PVZP,
    }
}
