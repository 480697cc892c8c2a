/*
 * Supplies default settings for a health insurance company code, read from the application-wide
 * settings for the portal. For an unknown code, the URL lookup returns null and the
 * automatic-resolution flag returns false.
 */
using ECommunication.Configuration;

namespace ECommunication.SOLBEDEX{
    internal static class Defaults{
        
        static public string GetDefaultUrlForHealthInsuranceCompany(string companyCode) {
            PortalSolbedexSpecificDefaults spcDefs = ApplicationSettings.Instance.Defaults.PortalSOLBEDEX.GetSpecificDefaults(companyCode);
            if(spcDefs==null)
                return null;
            // In debug mode the test URL is returned instead of the production one, without
            // checking whether it is set.
            if(ApplicationSettings.Instance.IsDebugMode)
                return spcDefs.TestURL;
            return spcDefs.URL;
        }

        static public string GetDefaultHealthInsuranceCompanyName(string companyCode) {
            return ApplicationSettings.GetDefaultNameForHic(companyCode);
        }

        static public bool GetResolveInvoiceConflictsAutomaticallyDefaultValue(string companyCode) {
            PortalSolbedexSpecificDefaults spcDefs = ApplicationSettings.Instance.Defaults.PortalSOLBEDEX.GetSpecificDefaults(companyCode);
            if(spcDefs == null)
                return false;
            return spcDefs.ResolveInvoiceConflictsAutomatically;
        }

        static public bool AllowRememberPassword {
            get {
                return ApplicationSettings.Instance.Defaults.PortalSOLBEDEX.AllowRememberPassword;
            }
        }
    }

}
