/*
 * Compresses byte arrays with GZip and expands either GZip data or the first entry of a ZIP
 * archive, all in memory through MemoryStream.
 */
using System.IO;
using System.IO.Compression;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Komprese GZip a rozbaleni GZip/ZIP (prvni polozka archivu).
	/// </summary>
	public static class CompressionHelper
	{
		public static byte[] Gzip(byte[] content)
		{
			using (var ms = new MemoryStream())
			{
				// leaveOpen is true, so disposing the GZipStream writes its final block and footer
				// into ms without closing it. ToArray is called after that dispose, so the
				// returned bytes are complete.
				using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
					gz.Write(content, 0, content.Length);
				return ms.ToArray();
			}
		}

		public static byte[] UnGzip(byte[] content)
		{
			using (var gz = new GZipStream(new MemoryStream(content), CompressionMode.Decompress))
			using (var ms = new MemoryStream())
			{
				gz.CopyTo(ms);
				return ms.ToArray();
			}
		}

		public static byte[] UnZip(byte[] content)
		{
			using (var zip = new ZipArchive(new MemoryStream(content), ZipArchiveMode.Read))
			{
				// An archive with no entries yields an empty array; any entries after the first
				// are ignored.
				if (zip.Entries.Count == 0)
					return new byte[0];
				using (Stream s = zip.Entries[0].Open())
				using (var ms = new MemoryStream())
				{
					s.CopyTo(ms);
					return ms.ToArray();
				}
			}
		}
	}
}
