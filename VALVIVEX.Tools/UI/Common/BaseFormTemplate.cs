using System;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Zaklad formularu modulu; T dodava parametry oken modulu.
	/// </summary>
	public class BaseFormTemplate<T> : Form where T : IGuiParams, new()
	{
		/// <summary>
		/// Klic, pod kterym formular uklada sva nastaveni; prazdny znamena klic odvozeny od jmena.
		/// </summary>
		public string CustomPreferencesKey { get; set; }

		/// <summary>
		/// DPI obrazovky.
		/// </summary>
		public static SizeF GetCurrentSystemDpi()
		{
			using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
				return new SizeF(g.DpiX, g.DpiY);
		}

		/// <summary>
		/// Chyba ukazana nad timto formularem.
		/// </summary>
		public void ShowError(Exception exception)
		{
			ShowError(this, exception);
		}

		/// <summary>
		/// Text chyby ukazany nad timto formularem.
		/// </summary>
		public void ShowError(string message)
		{
			MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Uzivatelska chyba (UserException) se ukaze jako upozorneni s jejim textem; ostatni
		/// predava resolveru kritickych chyb, a neni-li, ukaze se jako chyba s texty vnitrnich vyjimek.
		/// </summary>
		public static void ShowError(IWin32Window owner, Exception exception)
		{
			if (exception == null)
				throw new ArgumentNullException("exception");

			if (exception is UserException)
			{
				MessageBox.Show(owner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			ICriticalExceptionResolver resolver = new T().CriticalExceptionResolver;
			if (resolver != null)
				resolver.Resolve(owner, exception);
			else
				MessageBox.Show(owner, TextHelper.FormatExceptionMessage(exception), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
