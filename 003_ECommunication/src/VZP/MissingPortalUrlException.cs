using System;
using VALVIVEX.Tools.Exceptions;

namespace ECommunication.VZP
{
	/// <summary>
	/// Pro pojistovnu neni nastavena adresa portalu (B2B nebo alternativniho portalu).
	/// </summary>
	[Serializable]
	internal class MissingPortalUrlException : UserException
	{
		public MissingPortalUrlException(string message)
			: base(message)
		{
		}
	}
}
