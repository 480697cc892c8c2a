using System;

namespace ECommunication
{
    /// <summary>
    /// Soubor podani (davka, priloha): jmeno, obsah, druh a datum.
    /// </summary>
    internal interface IFileSource
    {
        string Name { get; }
        byte[] Content { get; }
        FileType Type { get; }
        DateTime? Date { get; }
    }
}
