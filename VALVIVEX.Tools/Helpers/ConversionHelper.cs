using System;
using System.Globalization;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Prevody hodnot na text a zpet nezavisle na jazyku.
	/// </summary>
	public static class ConversionHelper
	{
		public static string ToString(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static int ToInt32(string value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
