using System;
using System.Windows.Forms;
using valvivex.eNeschopenka.UI.Forms;

namespace valvivex.eNeschopenka.Tools.UI.Common
{
    /// <summary>
    /// Základ formulářů modulu: měřítko formuláře, uložení a obnovení velikosti okna, zobrazení chyby
    /// </summary>
    public class FormBase : Form
    {
        /// <summary>
        /// Měřítko formuláře v procentech (100 = bez změny)
        /// </summary>
        public int CurrentScalingFactor { get; private set; } = 100;

        public FormBase() { }

        public FormBase(int scalingFactor)
        {
            CurrentScalingFactor = scalingFactor;
        }

        /// <summary>
        /// Zobrazí chybové hlášení; s výjimkou připojí její text
        /// </summary>
        public static void ShowError(IWin32Window owner, string message, Exception ex = null)
        {
            InformationMessageBox.ShowModal(owner, ex == null ? message : message + "\n" + ex.Message, "Chyba");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RestoreUserPreferences();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            SaveUserPreferences();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Zapíše velikost okna do předvoleb (uloží je volající)
        /// </summary>
        protected virtual FormPreferencesWrapper SaveUserPreferences()
        {
            var result = new FormPreferencesWrapper(GetType().FullName, UserPreferences.Instance);
            if (WindowState == FormWindowState.Normal)
            {
                result["Width"] = Width.ToString();
                result["Height"] = Height.ToString();
            }
            return result;
        }

        /// <summary>
        /// Nastaví velikost okna podle uložených předvoleb
        /// </summary>
        protected virtual FormPreferencesWrapper RestoreUserPreferences()
        {
            var result = new FormPreferencesWrapper(GetType().FullName, UserPreferences.Instance);
            int width, height;
            if (int.TryParse(result["Width"], out width) && int.TryParse(result["Height"], out height))
                Size = new System.Drawing.Size(width, height);
            return result;
        }
    }
}
