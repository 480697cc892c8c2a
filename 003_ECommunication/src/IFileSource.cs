using System;

namespace ECommunication
{
    /// <summary>
    /// Soubor podani (davka, priloha): jmeno, obsah, druh a datum.
    /// </summary>
    internal interface IFileSource
    {
        string Name { get; set; }
        byte[] Content { get; set; }
        FileType Type { get; set; }
        DateTime? Date { get; set; }
    }
}
