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
		/// Text chyby ukazany nad timto formularem.
		/// </summary>
		public void ShowError(string message)
		{
			MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Text chyby ukazany nad oknem vlastnika.
		/// </summary>
		public static void ShowError(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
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

		/// <summary>
		/// Chybove hlaseni s tlacitkem Napoveda, ktere otevre tema helpParam napovedy helpLink.
		/// </summary>
		public static void ShowError(IWin32Window owner, string message, string helpLink, HelpNavigator helpCommand, string helpParam)
		{
			if (string.IsNullOrEmpty(helpLink))
				ShowError(owner, message);
			else
				MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0, helpLink, helpCommand, helpParam);
		}

		/// <summary>
		/// Tema napovedy formulare, pripojene k adrese napovedy modulu.
		/// </summary>
		public string HelpParam { get; set; }

		public void ShowHelp()
		{
			string url = new T().DefaultHelpUrl;
			if (!string.IsNullOrEmpty(url))
				Help.ShowHelp(this, url, HelpNavigator.KeywordIndex, HelpParam);
		}

		/// <summary>
		/// Ukaze chybu s timto formularem jako vlastnikem.
		/// </summary>
		public void ShowError(Exception exception)
		{
			ShowError(this, exception);
		}

		/// <summary>
		/// Volano pri nacteni, pred prvnim zobrazenim.
		/// </summary>
		protected virtual void OnShowing(EventArgs e) { }

		protected override void OnLoad(EventArgs e)
		{
			RestoreUserPreferences();
			OnShowing(e);
			base.OnLoad(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			SaveUserPreferences();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Nastaveni formulare pod jeho klicem; null, kdyz modul nema uloziste nastaveni.
		/// </summary>
		protected virtual FormPreferencesWrapper SaveUserPreferences()
		{
			FormPreferencesWrapper prefs = CreatePreferencesWrapper();
			if (prefs != null && AutoPersistBounds && WindowState == FormWindowState.Normal)
				prefs[BOUNDS_KEY] = new RectangleConverter().ConvertToInvariantString(Bounds);
			return prefs;
		}

		protected virtual FormPreferencesWrapper RestoreUserPreferences()
		{
			FormPreferencesWrapper prefs = CreatePreferencesWrapper();
			string bounds = prefs == null || !AutoPersistBounds ? null : prefs[BOUNDS_KEY];
			if (!string.IsNullOrEmpty(bounds))
				Bounds = (Rectangle)new RectangleConverter().ConvertFromInvariantString(bounds);
			return prefs;
		}

		private const string BOUNDS_KEY = "Bounds";

		/// <summary>
		/// Polohu a velikost okna si formular uklada do nastaveni uzivatele.
		/// </summary>
		public bool AutoPersistBounds { get; set; }

		private FormPreferencesWrapper CreatePreferencesWrapper()
		{
			IUserPreferencesPersistor persistor = new T().UserPreferencesPersistor;
			return persistor == null ? null
				: new FormPreferencesWrapper(persistor, string.IsNullOrEmpty(CustomPreferencesKey) ? GetType().FullName : CustomPreferencesKey);
		}

		/// <summary>
		/// Hodnoty jednoho formulare v ulozisti nastaveni.
		/// </summary>
		public class FormPreferencesWrapper
		{
			private readonly IUserPreferencesPersistor _persistor;
			private readonly string _key;

			public FormPreferencesWrapper(IUserPreferencesPersistor persistor, string key)
			{
				_persistor = persistor;
				_key = key;
			}

			public string this[string name]
			{
				get { return _persistor[_key, name]; }
				set { _persistor[_key, name] = value; }
			}

			public void Save()
			{
				_persistor.Save();
			}
		}
	}
}
