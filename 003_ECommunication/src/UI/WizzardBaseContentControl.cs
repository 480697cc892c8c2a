using System;
using System.Windows.Forms;

namespace ECommunication.UI
{
	/// <summary>
	/// Zaklad stranky pruvodce: stranka hlasi pohyb v pruvodci udalostmi, formular pruvodce je
	/// obslouzi (dalsi/predchozi stranka, preruseni, nastaveni).
	/// </summary>
	internal class WizzardBaseContentControl : UserControl
	{
		public event EventHandler Next;
		public event EventHandler Back;
		public event EventHandler Interrupt;
		public event EventHandler Settings;

		/// <summary>
		/// Stranka se prave zobrazila.
		/// </summary>
		public virtual void Activate()
		{
		}

		protected virtual void OnNext(EventArgs e)
		{
			if (Next != null)
				Next(this, e);
		}

		protected virtual void OnBack(EventArgs e)
		{
			if (Back != null)
				Back(this, e);
		}

		protected virtual void OnInterrupt(EventArgs e)
		{
			if (Interrupt != null)
				Interrupt(this, e);
		}

		protected virtual void OnSettings(EventArgs e)
		{
			if (Settings != null)
				Settings(this, e);
		}
	}
}
