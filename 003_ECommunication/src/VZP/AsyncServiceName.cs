/*
 * Service names that message responses report through ServiceName. None (0) and Unknown (1) come
 * before the named services.
 */
namespace ECommunication.VZP
{
	internal enum AsyncServiceName
	{
		None,
		Unknown,
		PrevzetiSouboruDavekZPB2B,
		FakturaZaObdobiB2B,
		FakturaZaDavkyB2B,
		nastaveniB2BUctu,
		nastaveniB2BUctu2,
		PredaniZpravyTlacB2B,
		PredaniZpravyINFB2B,
		ValidacniProtokolDavekZdravPeceB2B,
		ProtokolDavekUzaverekZdravPeceB2B,
		PredaniZpravyCSCB2B,
	}
}
