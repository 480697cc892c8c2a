using System.Collections.Generic;

namespace ECommunication.PortalZP
{
	/// <summary>
	/// Soubory odpovedi portalu v poradi, v jakem prisly.
	/// </summary>
	internal class ResponseAttachmentCollection : System.Collections.ObjectModel.Collection<ResponseAttachment>
	{
		public ResponseAttachmentCollection(IList<ResponseAttachment> list)
			: base(list)
		{
		}
	}
}
