// Stand-in for MSXML 6's DOM document (ProgID Msxml2.DOMDocument.6.0) as the modules use it through the
// interop assembly NETMSXML2: the members they call, over System.Xml. Like MSXML's document it is itself
// an IStream: reading gives its XML, bytes written to it are parsed into it.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;
using System.Xml;

namespace NETMSXML2
{
	[ComVisible(true)]
	[Guid("88D96A05-F192-11D4-A65F-0040963251E5")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DOMDocument60Class : DOMDocument60, DOMDocument, IXMLDOMDocument, IStream
	{
		/// <summary>
		/// Whitespace-only text is kept here, whereas a new MSXML document has preserveWhiteSpace
		/// set to false and drops it. So the xml of an indented source keeps its line breaks and
		/// indentation in this stub.
		/// </summary>
		private readonly XmlDocument document = new XmlDocument { XmlResolver = null, PreserveWhitespace = true };
		private MemoryStream written = new MemoryStream();
		private MemoryStream reading;

		internal XmlNode Node => document;

		public string xml => document.DocumentElement == null ? "" : document.OuterXml;

		public IXMLDOMElement documentElement => (IXMLDOMElement)DOMNode.Wrap(document.DocumentElement);

		/// <summary>Loads from a path or URL (string), bytes (byte[]) or a stream (IStream, Stream); false when it is no XML.</summary>
		public bool load(object xmlSource)
		{
			try
			{
				switch (xmlSource)
				{
					// A missing or unreadable file throws here, because only XmlException is
					// caught; MSXML's load returns false in that case instead.
					case string path: document.Load(path); break;
					case byte[] bytes: document.Load(new MemoryStream(bytes)); break;
					case Stream stream: document.Load(stream); break;
					case DOMDocument60Class other: document.LoadXml(other.xml); break;
					case IStream stream: document.Load(ReadAll(stream)); break;
					default: return false;
				}
				return true;
			}
			catch (XmlException)
			{
				document.RemoveAll();
				return false;
			}
		}

		public bool loadXML(string bstrXML)
		{
			try
			{
				document.LoadXml(bstrXML);
				return true;
			}
			catch (XmlException)
			{
				document.RemoveAll();
				return false;
			}
		}

		/// <summary>Saves to a file path (string), a stream (IStream, Stream) or another document.</summary>
		public void save(object destination)
		{
			switch (destination)
			{
				case string path: document.Save(path); break;
				case Stream stream: document.Save(stream); break;
				case DOMDocument60Class other: other.loadXML(xml); break;
				case IStream stream:
					var data = new MemoryStream();
					document.Save(data);
					stream.Write(data.ToArray(), (int)data.Length, IntPtr.Zero);
					break;
				default: throw new ArgumentException("save: unsupported destination " + destination?.GetType());
			}
		}

		public IXMLDOMNodeList getElementsByTagName(string tagName) => new DOMNodeList(document.GetElementsByTagName(tagName));

		public IXMLDOMNode appendChild(IXMLDOMNode newChild) => DOMNode.Wrap(document.AppendChild(DOMNode.Import(document, newChild)));

		private static Stream ReadAll(IStream stream)
		{
			var data = new MemoryStream();
			var buffer = new byte[65536];
			IntPtr read = Marshal.AllocHGlobal(4);
			try
			{
				stream.Seek(0, 0, IntPtr.Zero);
				do
				{
					stream.Read(buffer, buffer.Length, read);
					data.Write(buffer, 0, Marshal.ReadInt32(read));
				} while (Marshal.ReadInt32(read) > 0);
			}
			finally
			{
				Marshal.FreeHGlobal(read);
			}
			data.Position = 0;
			return data;
		}

		#region IStream: reads the document's XML; what is written is parsed into the document

		public void Read(byte[] pv, int cb, IntPtr pcbRead)
		{
			if (reading == null)
				reading = new MemoryStream(Encoding.UTF8.GetBytes(xml));
			int read = reading.Read(pv, 0, cb);
			if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
		}

		public void Write(byte[] pv, int cb, IntPtr pcbWritten)
		{
			written.Write(pv, 0, cb);
			try
			{
				document.Load(new MemoryStream(written.ToArray()));
			}
			catch (XmlException)
			{
				// not whole yet
			}
			reading = null;
			if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
		}

		public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
		{
			if (dwOrigin == 0 && dlibMove == 0)
			{
				reading = null;
				written = new MemoryStream();
			}
			if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, 0);
		}

		public void Stat(out STATSTG pstatstg, int grfStatFlag) =>
			pstatstg = new STATSTG { type = 2, cbSize = Encoding.UTF8.GetByteCount(xml) };

		public void Commit(int grfCommitFlags) { }
		public void SetSize(long libNewSize) { }
		public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotImplementedException();
		public void Revert() { }
		public void LockRegion(long libOffset, long cb, int dwLockType) { }
		public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
		public void Clone(out IStream ppstm) => throw new NotImplementedException();

		#endregion
	}
}
