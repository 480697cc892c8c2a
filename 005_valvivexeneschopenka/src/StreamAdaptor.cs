/*
 * Presents a COM IStream as a forward-only .NET Stream. Read and Write forward to the inner
 * stream's Read and Write, and Flush commits it. Length, Position and SetLength throw
 * NotSupportedException.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class StreamAdaptor : System.IO.Stream
    {
        public System.Runtime.InteropServices.ComTypes.IStream inner;
        
        public StreamAdaptor(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            this.inner = stream;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override void Flush()
        {
            this.inner.Commit(0 /* STGC_DEFAULT */);
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Offset must be 0 because IStream.Read fills the array from its start. The whole buffer
        /// is zeroed first. If the inner stream reports 0 bytes, the count becomes the index of the
        /// first zero byte: an 8-byte buffer whose first three bytes were filled gives 3, and a
        /// buffer with no zero byte left gives its full length.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (offset != 0)
            {
                throw new ArgumentException("musi byt nula", "offset");
            }
            // Unmanaged int that IStream.Read writes its byte count into; it is freed in finally
            // even when Read throws.
            IntPtr ipBytesRead = Marshal.AllocCoTaskMem(sizeof(int));
            Array.Clear(buffer, 0, buffer.Length);
            int bytesRead;
            try
            {
                Marshal.WriteInt32(ipBytesRead, 0);
                this.inner.Read(buffer, count, ipBytesRead);
                bytesRead = Marshal.ReadInt32(ipBytesRead);
            }
            finally
            {
                Marshal.FreeCoTaskMem(ipBytesRead);
            }
            if (bytesRead == 0)
            {
                bytesRead = Array.IndexOf<byte>(buffer, 0);
                if (bytesRead == -1)
                {
                    bytesRead = buffer.Length;
                }
            }
            return bytesRead;
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            int controlOrigin;
            switch (origin)
            {
            // Maps SeekOrigin to the COM seek origins 0, 1 and 2 for set, current and end.
            case System.IO.SeekOrigin.Begin: controlOrigin = 0; break;
            case System.IO.SeekOrigin.Current: controlOrigin = 1; break;
            case System.IO.SeekOrigin.End: controlOrigin = 2; break;
            default: throw new ArgumentException("Neplatný parametr origin", "origin");
            }
            IntPtr ptr = IntPtr.Zero;
            this.inner.Seek(offset, controlOrigin, ptr);
            return ptr.ToInt64();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (count > 0)
            {
                // IStream.Write takes the array from index 0, so a non-zero offset first copies
                // count bytes into a temporary array; a count of zero writes nothing.
                if (offset > 0)
                {
                    byte[] tmpBuff = new byte[count];
                    Array.Copy(buffer, offset, tmpBuff, 0, tmpBuff.Length);
                    this.inner.Write(tmpBuff, tmpBuff.Length, System.IntPtr.Zero);
                }
                else
                    this.inner.Write(buffer, count, System.IntPtr.Zero);
            }
        }
    }
}
