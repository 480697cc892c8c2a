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
    /// Like the URL lookup, this returns null values when no defaults are configured for the code.
    /// </summary>
    public static void GetDefaultHicAddress(string hicCode, out string ico, out string name, out string street, out string zipCode, out string city)
    {
      PortalPvzpSpecificDefaults pvsd = ApplicationSettings.Instance.Defaults.PortalPVZP.GetSpecificDefaults(hicCode);
      if (pvsd == null)
      {
        ico = name = street = zipCode = city = null;
        return;
      }
      ico = pvsd.ICO;
      name = pvsd.Name;
      street = pvsd.Street;
      zipCode = pvsd.ZipCode;
      city = pvsd.City;
    }
  }
}
