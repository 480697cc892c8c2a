/*
 * Forwards every stream operation unchanged to an inner stream, but on disposal only flushes it
 * instead of closing it. This lets a reader, writer or archive layered on top be disposed while
 * the caller keeps using the inner stream.
 */
using System;
using System.IO;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Obal proudu, jehoz Dispose/Close vnitrni proud nezavira (ten patri volajicimu).
	/// </summary>
	public class StreamWrapper : Stream
	{
		private readonly Stream _inner;

		public StreamWrapper(Stream inner)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");
			_inner = inner;
		}

		public override bool CanRead { get { return _inner.CanRead; } }

		public override bool CanSeek { get { return _inner.CanSeek; } }

		public override bool CanWrite { get { return _inner.CanWrite; } }

		public override long Length { get { return _inner.Length; } }

		public override long Position
		{
			get { return _inner.Position; }
			set { _inner.Position = value; }
		}

		public override void Flush()
		{
			_inner.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _inner.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_inner.Write(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return _inner.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			_inner.SetLength(value);
		}

		protected override void Dispose(bool disposing)
		{
			// The flush happens only on explicit disposal and only for writable streams, pushing
			// buffered data out before the wrapper goes away; the inner stream stays open.
			if (disposing && _inner.CanWrite)
				_inner.Flush();
			base.Dispose(disposing);
		}
	}
}
