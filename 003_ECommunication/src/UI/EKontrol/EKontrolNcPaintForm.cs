using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Base form with properties configured for use with NC-Paint (non-client-area paint).
    /// </summary>
    internal class EKontrolNcPaintForm : NcPaintFormTemplate<EKontrolGuiParams>
    {
        /// <summary>
        /// Adds nothing; it binds the NC-paint template to EKontrolGuiParams.
        /// </summary>
        public EKontrolNcPaintForm() : base()
        {
        }
    }
}
