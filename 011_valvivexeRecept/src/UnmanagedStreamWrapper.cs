/*
 * Exposes a .NET Stream through the COM IStream interface so native code can read, write and seek
 * it. Only Read, Write, Seek, Stat and the no-op Commit work; the other members throw
 * NotImplementedException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.eRecept
{
  public class UnmanagedStreamWrapper : IStream
  {
    private System.IO.Stream innerStream;

    public UnmanagedStreamWrapper(System.IO.Stream inner) => this.innerStream = inner;

    public void Clone(out IStream ppstm) => throw new NotImplementedException("IStream: Clone");

    public void Commit(int grfCommitFlags)
    {
    }

    public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotImplementedException("IStream: CopyTo");

    public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotImplementedException("IStream: LockRegion");

    /// <summary>
    /// The count actually read is written to pcbRead, and it may be less than cb near the end of
    /// the stream.
    /// </summary>
    public void Read(byte[] pv, int cb, IntPtr pcbRead) => Marshal.WriteInt32(pcbRead, this.innerStream.Read(pv, 0, cb));

    public void Revert() => throw new NotImplementedException("IStream: Revert");

    public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
    {
      // When the inner stream cannot seek, nothing moves and 0 is reported as the new position.
      long newPosition = 0;
      if (this.innerStream.CanSeek)
      {
        SeekOrigin origin = SeekOrigin.Begin;
        // dwOrigin 1 maps to Current, 2 to End, and any other value, including 0, to Begin.
        switch (dwOrigin)
        {
          case 1:
            origin = SeekOrigin.Current;
            break;
          case 2:
            origin = SeekOrigin.End;
            break;
        }
        newPosition = this.innerStream.Seek(dlibMove, origin);
      }
      // plibNewPosition may be null, in which case the position is not reported.
      if (!(plibNewPosition != IntPtr.Zero))
        return;
      Marshal.WriteInt64(plibNewPosition, newPosition);
    }

    public void SetSize(long libNewSize) => throw new NotImplementedException("IStream: SetSize");

    public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
    {
      pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
      // mtime and atime are set to the current time, not a stored one. The 64-bit FILETIME is
      // split into its upper and lower 32 bits; for example, 0x0000000100000002 gives high 1 and
      // low 2.
      long fileTime = DateTime.Now.ToFileTime();
      pstatstg.cbSize = this.innerStream.Length;
      pstatstg.type = 2;
      pstatstg.grfMode = 0;
      pstatstg.grfLocksSupported = 2;
      pstatstg.mtime.dwHighDateTime = (int) (fileTime >> 32);
      pstatstg.mtime.dwLowDateTime = (int) (fileTime & (long) uint.MaxValue);
      pstatstg.atime = pstatstg.mtime;
    }

    public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotImplementedException("IStream: UnlockRegion");

    public void Write(byte[] pv, int cb, IntPtr pcbWritten)
    {
      // Calls the private three-argument Write, which writes all cb bytes from offset 0; the full
      // cb is then reported as written.
      this.Write(pv, 0, cb);
      if (!(pcbWritten != IntPtr.Zero))
        return;
      Marshal.WriteInt32(pcbWritten, cb);
    }

    private void Write(byte[] buf, int offset, int len) => this.innerStream.Write(buf, offset, len);
  }
}
