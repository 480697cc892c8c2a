/*
 * Wraps a COM IStream as a .NET Stream so that stream-based code can read from and write to it.
 * Read, Write, Seek and Flush pass straight through to the wrapped object. Length, Position and
 * SetLength throw instead.
 */
namespace EDokument
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public class StreamAdaptor : Stream
    {
        private IStream inner;

        public StreamAdaptor(IStream stream)
        {
            this.inner = stream;
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }
        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }
        public override bool CanWrite
        {
            get
            {
                return true;
            }
        }
        public override void Flush()
        {
            this.inner.Commit(0);
        }
        public override long Length
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public override long Position
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Only offset 0 is accepted, so data always lands at the start of the buffer.
            if (offset != 0)
            {
                throw new ArgumentException("musi byt nula", "offset");
            }
            IntPtr read = Marshal.AllocHGlobal(sizeof(int));
            int num;
            try
            {
                Marshal.WriteInt32(read, 0);
                // The whole buffer is zeroed before reading, and the zero-byte fallback below
                // relies on that.
                Array.Clear(buffer, 0, buffer.Length);
                this.inner.Read(buffer, count, read);
                num = Marshal.ReadInt32(read);
            }
            finally
            {
                Marshal.FreeHGlobal(read);
            }
            // If the stream reports no bytes read, the count becomes the index of the first zero
            // byte, or the full buffer length if there is none. For example, an 8-byte buffer
            // filled as 5,3,0,... returns 2.
            if (num == 0)
            {
                num = Array.IndexOf<byte>(buffer, (byte)0);
                if (num == -1)
                {
                    num = buffer.Length;
                }
            }
            return num;
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            int num;
            // Maps SeekOrigin to the IStream origin codes 0, 1 and 2 (set, current, end).
            switch (origin)
            {
                case SeekOrigin.Begin:
                    num = 0;
                    break;

                case SeekOrigin.Current:
                    num = 1;
                    break;

                case SeekOrigin.End:
                    num = 2;
                    break;

                default:
                    throw new ArgumentException("Neplatný parametr origin", "origin");
            }
            // A null pointer is passed for the new-position output, so nothing is written back and
            // the method returns 0 whatever the resulting position is.
            IntPtr zero = IntPtr.Zero;
            this.inner.Seek(offset, num, zero);
            return zero.ToInt64();
        }
        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            // IStream.Write always starts at element 0. So when the data does not start at index
            // 0, or the buffer is longer than count, the count bytes from offset are first copied
            // into a new array. For example, offset 2 and count 5 copies elements 2 to 6.
            if ((offset > 0) || (buffer.Length > count))
            {
                byte[] destinationArray = new byte[count];
                Array.Copy(buffer, offset, destinationArray, 0, destinationArray.Length);
                this.inner.Write(destinationArray, destinationArray.Length, IntPtr.Zero);
            }
            else
            {
                this.inner.Write(buffer, count, IntPtr.Zero);
            }
        }
    }
}
