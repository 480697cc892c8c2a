using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Druh faktury podani vyuctovani.
    /// </summary>
    [ComVisible(true)]
    [Guid("D3A5E7F9-1B4C-4D8E-8A2F-4C6E8A0B3D57")]
    public enum InvoiceType
    {
        None = 0,
        HealthCareInvoice = 1,
    }
}
