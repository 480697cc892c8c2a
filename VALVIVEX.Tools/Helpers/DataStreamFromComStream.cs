/*
 * Adapts a COM IStream to a .NET Stream so XML can be written to and read from streams supplied by
 * the host. Each override maps to the matching IStream call, with Position built on Seek and
 * Length on Stat. Dispose only drops the reference and leaves the COM object to its owner; after
 * that the Can properties report false.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Proud .NET nad COM proudem (IStream) hostitele. Dispose COM proud neuvolnuje.
	/// </summary>
	public class DataStreamFromComStream : Stream
	{
		private IStream _stream;

		public DataStreamFromComStream(IStream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			_stream = stream;
		}

		public override bool CanRead { get { return _stream != null; } }

		public override bool CanSeek { get { return _stream != null; } }

		public override bool CanWrite { get { return _stream != null; } }

		public override long Length
		{
			get
			{
				System.Runtime.InteropServices.ComTypes.STATSTG stat;
				// Only cbSize of the returned STATSTG is used.
				_stream.Stat(out stat, 1);
				return stat.cbSize;
			}
		}

		public override long Position
		{
			get { return Seek(0, SeekOrigin.Current); }
			set { Seek(value, SeekOrigin.Begin); }
		}

		public override void Flush()
		{
			_stream.Commit(0);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// IStream.Read fills from the start of the array. With a nonzero offset, it reads into
			// a temporary buffer and then copies only the bytes actually read into place; with
			// offset 0, the caller's buffer is filled directly.
			byte[] tmp = offset == 0 ? buffer : new byte[count];
			// The count of bytes read comes back through unmanaged memory, which is freed in
			// finally even when Read throws.
			IntPtr pRead = Marshal.AllocHGlobal(sizeof(int));
			try
			{
				_stream.Read(tmp, count, pRead);
				int read = Marshal.ReadInt32(pRead);
				if (offset != 0)
					Array.Copy(tmp, 0, buffer, offset, read);
				return read;
			}
			finally
			{
				Marshal.FreeHGlobal(pRead);
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			byte[] tmp = buffer;
			if (offset != 0)
			{
				tmp = new byte[count];
				Array.Copy(buffer, offset, tmp, 0, count);
			}
			// Passing IntPtr.Zero skips the written-byte count.
			_stream.Write(tmp, count, IntPtr.Zero);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			IntPtr pPos = Marshal.AllocHGlobal(sizeof(long));
			try
			{
				// SeekOrigin Begin, Current and End are 0, 1 and 2, the same values IStream uses
				// for its seek origins, so the cast passes them through unchanged.
				_stream.Seek(offset, (int)origin, pPos);
				return Marshal.ReadInt64(pPos);
			}
			finally
			{
				Marshal.FreeHGlobal(pPos);
			}
		}

		public override void SetLength(long value)
		{
			_stream.SetSize(value);
		}

		protected override void Dispose(bool disposing)
		{
			_stream = null;
			base.Dispose(disposing);
		}
	}
}
