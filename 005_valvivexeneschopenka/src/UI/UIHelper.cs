namespace valvivex.eNeschopenka.UI
{
    /// <summary>
    /// 
    /// Trieda poskytujúca základné funkcie pre prácu s používateľským interfacom.
    /// 
    /// </summary>
    static class UIHelper
    {
        /// <summary>
        /// 
        /// Current Windows Forms Scaling factor.
        /// 
        /// </summary>
        public static int FormScalingFactor = 100;

        /// <summary>
        /// Compared with the product name resources in GetDefaultIcon to pick the window icon.
        /// </summary>
        public static string HostProduct = "";
    }
}
