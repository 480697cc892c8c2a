/*
 * Declares the two factory operations that turn a CsszParamsFactory into a CsszMessageCustom: a
 * plain one, and one that also signs the SOAP envelope.
 */
namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Soap obálka
    /// </summary>
    internal abstract class CsszMessageAbstract
    {

        public abstract CsszMessageCustom Create(CsszParamsFactory p, string uri = "", ServerCertificatePolicy serverCertificatePolicy = null);
        public abstract CsszMessageCustom CreateWithSign(CsszParamsFactory p, string uri = "", ServerCertificatePolicy serverCertificatePolicy = null);
    }

}
