/*
 * Same two markers as the portal TypDat, declared as a separate type in the alternative-portal XML
 * namespace.
 */
namespace ECommunication.VZP.AlternativePortal.XML
{
	public enum TypDat
	{
		POZADAVEK,
		ODPOVED
	}
}
