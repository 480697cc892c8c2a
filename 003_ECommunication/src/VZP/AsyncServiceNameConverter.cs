using System;

namespace ECommunication.VZP
{
	/// <summary>
	/// Prevod typu zpravy (subject, typZpravy) asynchronni odpovedi na AsyncServiceName.
	/// </summary>
	internal static class AsyncServiceNameConverter
	{
		/// <summary>
		/// Prazdny nazev je None, nazev, ktery neodpovida zadne sluzbe, je Unknown.
		/// </summary>
		public static AsyncServiceName AsyncServiceNameFromString(this string serviceName)
		{
			if (string.IsNullOrEmpty(serviceName))
				return AsyncServiceName.None;
			AsyncServiceName result;
			if (char.IsLetter(serviceName.Trim()[0]) && Enum.TryParse(serviceName.Trim(), true, out result))
				return result;
			return AsyncServiceName.Unknown;
		}
	}
}
