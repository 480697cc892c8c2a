using System.Windows.Forms;

namespace valvivex.eneschopenka.UI {
	/// <summary>
	/// Control zobrazující textový detail chyby
	/// </summary>
	public partial class CtrErrDetail : UserControl {
		/// <summary>
		/// Control zobrazující textový detail chyby
		/// </summary>
		public CtrErrDetail() {
			InitializeComponent();
		}

		/// <summary>
		/// Nastavení chybového textu, který bude zobrazen
		/// </summary>
		/// <param name="errText">Text chyby</param>
		internal void SetErrText(string errText) {
			// Null shows an empty box; the text is read-only and scrolls vertically.
			this.txtErrText.Text = errText ;
		}
	}
}
