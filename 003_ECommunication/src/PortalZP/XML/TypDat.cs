/*
 * Two-valued data-type marker for the portal XML namespace; POZADAVEK is 0 and ODPOVED is 1.
 */
namespace ECommunication.PortalZP.XML
{
	public enum TypDat
	{
		POZADAVEK,

		ODPOVED,
	}
}
