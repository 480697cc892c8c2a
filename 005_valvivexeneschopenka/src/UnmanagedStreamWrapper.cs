/*
 * Exposes a .NET Stream to COM callers through the IStream interface, so that native code can
 * read, write, seek and query the size of a managed stream. Each supported call forwards to the
 * wrapped stream and, where the caller passes a non-null pointer, writes the result count or
 * position back through that pointer with Marshal. Commit does nothing, and the region, cloning,
 * copying, reverting and resizing calls throw. The wrapper keeps no position or buffer of its own,
 * so all state lives in the inner stream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.eNeschopenka
{
    public class UnmanagedStreamWrapper : IStream
    {
        /// <summary>
        /// These values mirror the COM STREAM_SEEK_SET, STREAM_SEEK_CUR, STREAM_SEEK_END,
        /// STGTY_STREAM and LOCK_EXCLUSIVE constants that callers pass in or expect back.
        /// </summary>
        private const int StreamSeekSet = 0;
        private const int StreamSeekCur = 1;
        private const int StreamSeekEnd = 2;
        private const int StgTyStream = 2;
        private const int LockExclusive = 2;

        private Stream innerStream;
        public UnmanagedStreamWrapper( Stream inner)
        {
            this.innerStream = inner;            
        }
        public void Clone( out IStream ppstm)
        {
            throw new NotImplementedException("IStream: Clone");
        }
        public void Commit( int grfCommitFlags)
        {
            // nop
        }
        public void CopyTo( IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotImplementedException("IStream: CopyTo");
        }
        public void LockRegion( long libOffset, long cb, int dwLockType)
        {
            throw new NotImplementedException("IStream: LockRegion");
        }
        /// <summary>
        /// Always fills pv from index 0 with up to cb bytes; the actual count, which can be smaller
        /// at end of stream, goes to pcbRead.
        /// </summary>
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int read = innerStream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, read);            
        }        
        public void Revert()
        {
            throw new NotImplementedException("IStream: Revert");
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // When the inner stream cannot seek, no move happens and position 0 is reported.
            long retVal = 0;
            if (innerStream.CanSeek)
            {
                SeekOrigin origin = SeekOrigin.Begin;
                // An origin value other than 0, 1 or 2 falls back to seeking from the beginning.
                switch (dwOrigin)
                {
                    case StreamSeekSet:
                        origin = SeekOrigin.Begin;
                        break;
                    case StreamSeekCur:
                        origin = SeekOrigin.Current;
                        break;
                    case StreamSeekEnd:
                        origin = SeekOrigin.End;
                        break;
                }
                retVal = innerStream.Seek(dlibMove, origin);
            }
            if (plibNewPosition != IntPtr.Zero)
                Marshal.WriteInt64(plibNewPosition, retVal);                
        }
        public void SetSize( long libNewSize)
        {
            throw new NotImplementedException("IStream: SetSize");
        }
        /// <summary>
        /// Only size, type, lock support and the modification and access times are filled; both
        /// times are the moment of the call, not a stored stream time.
        /// </summary>
        public void Stat( out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {            
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
            DateTime dtNow = System.DateTime.Now;
            //convert the current time to a 64-bit file time
            long lngTime = dtNow.ToFileTime();                        
            pstatstg.cbSize = innerStream.Length;
            pstatstg.type = StgTyStream;
            pstatstg.grfMode = 0;
            pstatstg.grfLocksSupported = LockExclusive;            
            // A FILETIME stores the 64-bit tick count as two 32-bit halves; for example
            // 0x0000000100000002 gives high 1 and low 2.
            pstatstg.mtime.dwHighDateTime = (int)(lngTime >> 32);
            pstatstg.mtime.dwLowDateTime = (int)(lngTime & uint.MaxValue);                        
            pstatstg.atime = pstatstg.mtime;            
        }
        public void UnlockRegion( long libOffset, long cb, int dwLockType)
        {
            throw new NotImplementedException("IStream: UnlockRegion");
        }
                
        /// <summary>
        /// Reports cb as written without asking the inner stream how many bytes it took.
        /// </summary>
        public void Write(byte[] pv, int cb, System.IntPtr pcbWritten)
        {
            this.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt32(pcbWritten, cb);                
        }

        private void Write( byte[] buf, int offset, int len)
        {
            innerStream.Write(buf, offset, len);
        }
    }
}
