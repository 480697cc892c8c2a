using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ECommunication.PortalZP
{
	/// <summary>
	/// Soubory odpovedi portalu (jen ke cteni).
	/// </summary>
	internal class ResponseAttachmentCollection : ReadOnlyCollection<ResponseAttachment>
	{
		public ResponseAttachmentCollection(IList<ResponseAttachment> list)
			: base(list)
		{
		}
	}
}
