using ECommunication.Configuration;

namespace ECommunication.PVZP
{
  static class Defaults
  {
    /// <summary>
    /// Returns null when no defaults are configured for the code.
    /// </summary>
    public static string GetDefaultUrlForHealthInsuranceCompany(string companyCode)
    {
      PortalPvzpSpecificDefaults pvsd = ApplicationSettings.Instance.Defaults.PortalPVZP.GetSpecificDefaults(companyCode);
      if (pvsd == null)
        return null;
      else
        return pvsd.URL;
    }

    /// <summary>
    /// The name comes from ApplicationSettings, not from the specific defaults.
    /// </summary>
    public static string GetDefaultHealthInsuranceCompanyName(string companyCode)
    {
      return ApplicationSettings.GetDefaultNameForHic(companyCode);
    }

    /// <summary>
    /// Gets a value indicating whether the "Remember password" option is enabled/allowed for this default configuration.
    /// </summary>
    public static bool AllowRememberPassword
    {
      get
      {
        return ApplicationSettings.Instance.Defaults.PortalPVZP.AllowRememberPassword;
      }
    }

    /// <summary>
    /// Unlike the URL lookup, this does not check for null, so a code with no configured defaults
    /// throws here.
    /// </summary>
    public static void GetDefaultHicAddress(string hicCode, out string ico, out string name, out string street, out string zipCode, out string city)
    {
      PortalPvzpSpecificDefaults pvsd = ApplicationSettings.Instance.Defaults.PortalPVZP.GetSpecificDefaults(hicCode);
      ico = pvsd.ICO;
      name = pvsd.Name;
      street = pvsd.Street;
      zipCode = pvsd.ZipCode;
      city = pvsd.City;
    }
  }
}
