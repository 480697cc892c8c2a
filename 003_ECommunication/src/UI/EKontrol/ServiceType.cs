/*
 * Service identifiers with explicit codes 1, 2, 4 and 5; code 3 is not assigned, so no member has
 * that value.
 */
namespace ECommunication.UI.EKontrol
{
	internal enum ServiceType
	{
		stavPojisteniB2B = 1,
		stavSmlouvyICPICPPB2B = 2,
		RegistracePojistencePZSB2B = 4,
		OvereniPoskytnutePeceB2B = 5
	}
}
