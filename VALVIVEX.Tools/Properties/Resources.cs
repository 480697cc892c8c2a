/*
 * Creates a single ResourceManager for the library's embedded string resources on first access and
 * reuses it afterwards. Culture is a settable lookup culture that stays null until assigned.
 */
using System.Globalization;
using System.Resources;

namespace VALVIVEX.Tools.Properties
{
	/// <summary>
	/// Texty knihovny (Properties/Resources.resx).
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager _resourceManager;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (_resourceManager == null)
					_resourceManager = new ResourceManager("VALVIVEX.Tools.Properties.Resources", typeof(Resources).Assembly);
				return _resourceManager;
			}
		}

		internal static CultureInfo Culture { get; set; }
	}
}
