// Stand-in for SÚKL's vaccination register CÚZO as 011 reaches it through the server: /sukl/eocko-[test]invoke/<thumbprint>.
// Records are kept by ID_Zaznamu; extracts list the kept records that hold every value of the request; the
// certificate and extract downloads are PDFs made from them. See SuklSoapService.cs.
namespace StubServer
{
    public class SuklEockoService : SuklSoapService
    {
        public override string Prefix => "/sukl/eocko-";

        protected override string IdName => "ID_Zaznamu";

        protected override string[] Signed => new[] { "ZalozeniOckovani", "ZmenaOckovani", "ZruseniOckovani", "AppPingZEP" };
    }
}
