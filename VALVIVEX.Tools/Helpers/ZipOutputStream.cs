using System;
using System.IO;
using System.IO.Compression;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Zapis ZIP archivu po polozkach: PutNextEntry zahaji polozku, Write do ni pise.
	/// Dispose archiv dokonci, cilovy proud nechava otevreny.
	/// </summary>
	public class ZipOutputStream : IDisposable
	{
		private ZipArchive _archive;
		private Stream _entry;

		public ZipOutputStream(Stream output)
		{
			_archive = new ZipArchive(output, ZipArchiveMode.Create, true);
		}

		public void PutNextEntry(string name)
		{
			CloseEntry();
			_entry = _archive.CreateEntry(name).Open();
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			if (_entry == null)
				throw new InvalidOperationException("No entry is open.");
			_entry.Write(buffer, offset, count);
		}

		private void CloseEntry()
		{
			if (_entry != null)
				_entry.Dispose();
			_entry = null;
		}

		public void Dispose()
		{
			CloseEntry();
			if (_archive != null)
				_archive.Dispose();
			_archive = null;
		}
	}
}
