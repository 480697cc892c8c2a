/*
 * Exposes a managed stream to COM as an IStream: each method forwards to Inner and, when the
 * caller's pointer is non-null, writes the count or position through Marshal. Inner's own position
 * is the seek pointer, which Read, Write, Seek and CopyTo all move.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace AisHost
{
    /// <summary>The host's IStream over a managed stream, as the host hands it to a module.</summary>
    public class ComStream : IStream
    {
        /// <summary>
        /// Kept public so the host can unwrap a returned ComStream and print the stream's bytes.
        /// </summary>
        public readonly Stream Inner;

        public ComStream(Stream inner) => Inner = inner;

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int read = Inner.Read(pv, 0, cb);
            // Stream.Read may return fewer than cb bytes, and 0 at the end, so the actual count is
            // what gets reported.
            if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            Inner.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // The cast relies on the COM seek origins 0, 1 and 2 matching Begin, Current and End.
            long position = Inner.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize) => Inner.SetLength(libNewSize);

        public void Stat(out STATSTG pstatstg, int grfStatFlag) => pstatstg = new STATSTG { type = 2, cbSize = Inner.Length };

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            // Copies at most what remains, in one read: cb 100 at position 200 of 250 bytes gives
            // a 50-byte buffer.
            var buffer = new byte[Math.Max(0, Math.Min(cb, Inner.Length - Inner.Position))];
            int read = Inner.Read(buffer, 0, buffer.Length);
            pstm.Write(buffer, read, IntPtr.Zero);
            if (pcbRead != IntPtr.Zero) Marshal.WriteInt64(pcbRead, read);
            if (pcbWritten != IntPtr.Zero) Marshal.WriteInt64(pcbWritten, read);
        }

        public void Commit(int grfCommitFlags) => Inner.Flush();

        public void Revert() => throw new NotSupportedException();

        public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();

        public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();

        public void Clone(out IStream ppstm) => throw new NotSupportedException();
    }
}
