using System;
using System.Configuration;

namespace EDokument.Configuration
{
    /// <summary>
    /// Nastavení adres služeb: appSetting programu hostitele, jinak proměnná prostředí téhož jména.
    /// </summary>
    internal static class Settings
    {
        internal static string Get(string name)
        {
            string value = ConfigurationManager.AppSettings[name];
            return string.IsNullOrEmpty(value) ? Environment.GetEnvironmentVariable(name) : value;
        }
    }
}
