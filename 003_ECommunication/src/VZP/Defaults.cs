/*
 * Reads portal settings for a health insurance company from the shared application settings. Each
 * per-company lookup fetches the specific defaults for the company code, and falls back to a fixed
 * value when no entry exists. The fallback is null for URLs, false for using the alternative
 * portal, true for KDAVKA sending by B2B, and the maximum B2B version for both version settings.
 * The two properties read portal-wide settings that do not depend on a company.
 */
namespace ECommunication.VZP
{
	/// <summary>
	/// Internal definition of Defaults-data.
	/// </summary>
	internal static class Defaults
	{
		/// <summary>
		///Returns Default Url adress for<paramref name="companyCode"/>
		/// </summary>
		public static string GetDefaultUrlForHealthInsuranceCompany(string companyCode)
		{
			Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			// A missing company entry yields null in either mode; otherwise debug mode picks the
			// test URL instead of the production URL.
			return d == null ? null : ApplicationSettings.Instance.IsDebugMode ? d.TestURL : d.URL;
		}

		/// <summary>
		/// Gets a bool value indicating whether to allow an expired certificate when using the certificate to sign the data.
		/// </summary>
		public static bool AllowExpiredClientCertificate
		{
			get { return ApplicationSettings.Instance.Defaults.PortalVZP.AllowExpiredClientCertificate; }
		}

		/// <summary>
		/// Returns null when the company has no specific defaults, as the certificate URL lookup
		/// below also does.
		/// </summary>
		public static string GetDefaultAlternativePortalUrlForHealthInsuranceCompany(string companyCode)
		{
			ECommunication.Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			return d == null ? null : d.AlternativePortalUrl;
		}

		public static string GetDefaultAlternativePortalResponseSignatureCertificateUrlForHealthInsuranceCompany(string companyCode)
		{
			ECommunication.Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			return d == null ? null : d.AlternativePortalResponseSignatureCertificateURL;
		}

		public static bool GetDefaultUseAlternativePortalForHealthInsuranceCompany(string companyCode)
		{
			ECommunication.Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			// With no company entry the alternative portal is not used.
			return d == null ? false : d.UseAlternativePortal;
		}

		public static bool GetDefaultKdavka21SendingAlwaisByB2B(string companyCode)
		{
			ECommunication.Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			// Unlike the alternative-portal flag, the fallback here is true, so a company without
			// an entry sends KDAVKA by B2B.
			return d == null ? true : d.Kdavka21SendingAlwaisByB2B;
		}

		public static int GetDefaultB2BMessageDownloadVersionForHealthInsuranceCompany(string companyCode)
		{
			ECommunication.Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			// A missing company entry falls back to the MAX_B2B_VERSION constant rather than to a
			// configured value; the sending version below uses the same fallback.
			return d == null ? ECommunication.Configuration.PortalVzpSpecificDefaults.MAX_B2B_VERSION : d.B2BMessageDownloadVersion;
		}

		public static int GetDefaultB2BSubmissionSendingVersionForHealthInsuranceCompany(string companyCode)
		{
			ECommunication.Configuration.PortalVzpSpecificDefaults d = ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(companyCode);
			return d == null ? ECommunication.Configuration.PortalVzpSpecificDefaults.MAX_B2B_VERSION : d.B2BSubmissionSendingVersion;
		}

		public static ECommunication.Configuration.ResponseSignatureVerificationType AlternativePortalResponseSignatureVerification
		{
			// Read from the shared alternative-portal section, so it is the same for every company
			// code.
			get { return ApplicationSettings.Instance.Defaults.PortalVZP.AlternativePortal.ResponseSignatureVerification; }
		}
	}
}
