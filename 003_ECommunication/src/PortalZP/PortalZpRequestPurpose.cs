/*
 * Codes naming the purpose of a portal request; members take the values 0 through 9 in declaration
 * order.
 */
namespace ECommunication.PortalZP
{
	public enum PortalZpRequestPurpose
	{
		VYU,
		ORL,
		HOZ,
		PPPZ,
		VERPOJ,
		VERZZ,
		PRESMER,
		SCHRANKA,
		AUTORIZACE,
		NOVY_CERT
	}
}
