using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Nastaveni mrizky prehledu (knihy podani, zprav schranek).
    /// </summary>
    [ComVisible(true)]
    [Guid("5F8E2C47-1B9A-4D36-A7E0-8C2B4D6F1A93")]
    public interface IGridSettings
    {
    }
}
