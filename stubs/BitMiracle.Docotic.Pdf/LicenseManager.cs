// Stand-in for LicenseManager of the commercial BitMiracle.Docotic.Pdf library, which cannot be had here.
// It holds no licence key and judges none: the data it is given is ignored.
namespace BitMiracle.Docotic
{
    public static class LicenseManager
    {
        public static void AddLicenseData(string licenseData)
        {
        }
    }
}
