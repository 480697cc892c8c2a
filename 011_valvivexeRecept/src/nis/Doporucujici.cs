/*
 * Data holder that Add fills in one call: it stores odbornost, passes prijmeni before jmeno to
 * Lekar.Add and forwards the six remaining values to Pzs.Add.
 */
using System.Runtime.InteropServices;
using valvivex.logger;
using System.Xml.Serialization;
namespace valvivex.eRecept.nis {
	#region struktura 'Doporučující'
	/// <summary>
	/// Struktura je do XMl zapisována automaticky presenterem.
	/// </summary>
	[ComVisible(false)]
	class Doporucujici {
		public void Add(string odbornost,string jmeno,string prijmeni,string icz,string nazev,string telefon,string icp,string ic,string dic) {
			Odbornost=odbornost;
			Lekar.Add(prijmeni,jmeno);
			Pzs.Add(icz,nazev,telefon,icp,ic,dic);
		}
		public Jmena Lekar=new Jmena();
		public PZS Pzs=new PZS();
		public string Odbornost=string.Empty;
	}
	#endregion
}
