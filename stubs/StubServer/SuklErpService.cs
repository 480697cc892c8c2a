// Stand-in for SÚKL's central e-prescription store CÚER (SOAP services Lekar and Lekar2) as 011 reaches it through
// the server: /sukl/erp-[test]invoke[2]/<thumbprint>. Prescriptions are kept by ID_Dokladu; the medication record
// (NacistLekovyZaznamLekar) lists the kept prescriptions that hold every value of the request. See SuklSoapService.cs.
namespace StubServer
{
    public class SuklErpService : SuklSoapService
    {
        public override string Prefix => "/sukl/erp-";

        protected override string IdName => "ID_Dokladu";

        protected override string[] Signed => new[] { "ZalozeniPredpisu", "ZmenaPredpisu", "AppPingZEP" };
    }
}
