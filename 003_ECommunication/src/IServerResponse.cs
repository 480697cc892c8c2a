/*
 * Describes a portal reply to a submission as read-only outcome and identifier fields plus the raw
 * bytes, with matching save and load methods over a file, a COM IStream or a .NET stream. Being
 * internal, it is hidden from COM.
 */
using System.IO;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication
{
    /// <summary>
    /// Odpoved portalu na podani.
    /// </summary>
    internal interface IServerResponse
    {
        bool Success { get; }
        SentResultEnum SentResult { get; }
        string SubmissionId { get; }
        string ReceiptId { get; }
        string ReceiptId2 { get; }
        string ErrorCode { get; }
        string ErrorText { get; }
        byte[] RawData { get; }

        void SaveToFile(string filePath);
        void SaveToComStream(IStream stream);
        void SaveToStream(Stream stream);
        void LoadFromFile(string filePath);
        void LoadFromComStream(IStream stream);
        void LoadFromStream(Stream stream);
    }
}
