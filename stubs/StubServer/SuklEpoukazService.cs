// Stand-in for SÚKL's e-voucher store CÚEP as 011 reaches it through the server: /sukl/epoukaz-[test]invoke/<thumbprint>.
// Vouchers, dispensings and attachments are kept by ID_Dokladu; the guide (Pruvodka) and dispensing downloads are PDFs
// made from them. See SuklSoapService.cs.
namespace StubServer
{
    public class SuklEpoukazService : SuklSoapService
    {
        public override string Prefix => "/sukl/epoukaz-";

        protected override string IdName => "ID_Dokladu";

        protected override string[] Signed => new[] { "ZalozeniPredpisu", "ZmenaPredpisu", "AppPingZEP" };
    }
}
