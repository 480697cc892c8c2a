/*
 * Adapts a .NET Stream to the COM IStream contract so the stream helpers can read and write in
 * memory. Each call works at the inner stream's current position, and the optional out pointers
 * are filled only when they are non-zero.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Exposes a .NET Stream as an IStream, so that no MSXML document has to be created. Read,
    /// Write, Seek, SetSize, Stat and Commit act on the inner stream; the rest throw.
    /// </summary>
    [ComVisible(true)]
    public class UnmanagedStreamWrapper : IStream
    {
        private readonly Stream innerStream;

        public UnmanagedStreamWrapper(Stream inner)
        {
            this.innerStream = inner;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            // The inner stream may return fewer bytes than cb, and zero means end of stream, which
            // StreamConventor.toString relies on to stop its read loop.
            int read = innerStream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            // Reporting cb as written holds because Stream.Write either writes every byte or
            // throws.
            innerStream.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt32(pcbWritten, cb);
        }

        /// <summary>
        /// dwOrigin 0, 1, 2 (STREAM_SEEK_SET, CUR, END) are the SeekOrigin values.
        /// </summary>
        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // The new absolute position is written back as a 64-bit value, as IStream expects.
            long position = innerStream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize) => innerStream.SetLength(libNewSize);

        /// <summary>
        /// Only the size and the stream type are filled; the name, times and other STATSTG fields
        /// stay at their defaults.
        /// </summary>
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag) => pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { cbSize = innerStream.Length, type = 2 /* STGTY_STREAM */ };

        public void Commit(int grfCommitFlags) => innerStream.Flush();

        public void Clone(out IStream ppstm) => throw new NotSupportedException("IStream: Clone");

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException("IStream: CopyTo");

        public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException("IStream: LockRegion");

        public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException("IStream: UnlockRegion");

        public void Revert() => throw new NotSupportedException("IStream: Revert");
    }
}
