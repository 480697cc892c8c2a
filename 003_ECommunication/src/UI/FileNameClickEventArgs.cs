using System;

namespace ECommunication.UI
{
	/// <summary>
	/// Argumenty kliknuti na jmeno prilohy (<see cref="AttachmentCtr"/>).
	/// </summary>
	public class FileNameClickEventArgs : EventArgs
	{
		public FileNameClickEventArgs(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; private set; }
	}
}
