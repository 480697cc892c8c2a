/*
 * Base window that adds a filling content panel and paints a header image with a caption and a
 * footer line in the padded strips around that panel. It also offers an optional Settings button
 * that raises SettingsClick. The font is scaled by a percentage factor. On load it restores the
 * saved bounds and maximized state, which are keyed by the window's full type name, and it writes
 * them back on a close that is not cancelled. The base only sets these values without calling
 * Save, so derived windows override the pair to add their own values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using valvivex.eneschopenka.Properties;
using valvivex.eneschopenka.UI;
using VALVIVEX.Tools.UI.Common;

namespace valvivex.eneschopenka.Tools.UI.Common
{
    /// <summary>
    /// Základ oken knihy eNeschopenek: záhlaví s obrázkem a titulkem, patička s textem, tlačítko Nastavení,
    /// měřítko a uživatelské předvolby (poloha a velikost okna) uložené pod jménem typu okna.
    /// </summary>
    public class GraphicBaseFrm : Form
    {
        /// <summary>
        /// HeaderHeight is the drawn height of the header image and the top padding. With
        /// FooterHeight it defines the strips that the docked pnlContainer must leave free.
        /// </summary>
        private const int HeaderHeight = 56;
        private const int FooterHeight = 22;

        /// <summary>
        /// Plocha obsahu odvozeného okna.
        /// </summary>
        protected Panel pnlContainer;
        private Button btnSettings;

        /// <summary>
        /// Stisk tlačítka Nastavení v záhlaví.
        /// </summary>
        public event HandledEventHandler SettingsClick;

        public bool HelpButtonVisible { get; set; }

        /// <summary>
        /// Téma nápovědy okna (v UIHelper.HelpUrl).
        /// </summary>
        public string HelpTopic { get; set; }

        /// <summary>
        /// Soubor nápovědy okna; prázdný znamená UIHelper.HelpUrl.
        /// </summary>
        public string HelpUrl { get; set; }

        public bool SettingsButtonVisible
        {
            get { return btnSettings.Visible; }
            set { btnSettings.Visible = value; }
        }

        public GraphicBaseFrm() : this(100)
        {
        }

        public GraphicBaseFrm(int scalingFactor)
        {
            this.pnlContainer = new Panel();
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Dock = DockStyle.Fill;
            this.Controls.Add(this.pnlContainer);
            this.btnSettings = new Button();
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Text = "Nastavení";
            this.btnSettings.Visible = false;
            this.btnSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // SettingsClick is raised only when a handler is attached, with Handled starting as
            // false.
            this.btnSettings.Click += delegate
            {
                if (SettingsClick != null)
                {
                    SettingsClick(this, new HandledEventArgs(false));
                }
            };
            this.Controls.Add(this.btnSettings);
            // The location is computed from the client size at construction. The Top and Right
            // anchor keeps the button 8 pixels from the right edge as the window resizes.
            this.btnSettings.Location = new Point(this.ClientSize.Width - this.btnSettings.Width - 8, 16);

            // scalingFactor is a percentage: 100 gives 8.25 pt and 150 gives 12.375 pt.
            this.Font = new Font("Microsoft Sans Serif", 8.25F * scalingFactor / 100F);
            // The padding reserves 56 pixels at the top and 22 at the bottom, so the fill-docked
            // panel does not cover the painted header and footer.
            this.Padding = new Padding(0, HeaderHeight, 0, FooterHeight);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Icon = UIHelper.GetDefaultIcon();
            // ResizeRedraw repaints the whole window on resize, so the stretched header and the
            // bottom-relative footer are redrawn at their new positions.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// The full exception goes to the trace, while the user sees only its Message.
        /// </summary>
        protected static void ShowError(IWin32Window owner, Exception exception)
        {
            TraceHelper.WriteLine(null, "x", "stat GraphicBaseFrm.ShowError", exception);
            MessageBox.Show(owner, exception.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected static void ShowError(IWin32Window owner, string message)
        {
            // Wrapping the text in an exception makes both overloads trace and display the same
            // way.
            ShowError(owner, new ApplicationException(message));
        }

        public virtual string Caption
        {
            get { return this.Text; }
        }

        public virtual Bitmap HeaderBitmap
        {
            get { return Resources.HeaderColor; }
        }

        public virtual string Footer
        {
            get { return ""; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Bitmap header = HeaderBitmap;
            if (header != null)
            {
                e.Graphics.DrawImage(header, 0, 0, this.ClientSize.Width, HeaderHeight);
            }
            // The caption font is 1.6 times the form font, for example 8.25 × 1.6 = 13.2 pt at
            // factor 100.
            using (Font captionFont = new Font(this.Font.FontFamily, this.Font.Size * 1.6F, FontStyle.Bold))
            {
                e.Graphics.DrawString(Caption ?? "", captionFont, Brushes.White, 12, 14);
            }
            // The footer text starts at ClientSize.Height − 22 + 4, that is 18 pixels above the
            // bottom edge, inside the reserved footer strip.
            e.Graphics.DrawString(Footer ?? "", this.Font, SystemBrushes.GrayText, 8, this.ClientSize.Height - FooterHeight + 4);
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!this.DesignMode)
            {
                // Restoring before base.OnLoad means that Load handlers of derived windows already
                // see the restored bounds.
                RestoreUserPreferences();
            }
            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // base.OnClosing runs first so that handlers can cancel, and preferences are written
            // only when the window will really close.
            base.OnClosing(e);
            if (!e.Cancel && !this.DesignMode)
            {
                SaveUserPreferences();
            }
        }

        /// <summary>
        /// Předvolby tohoto okna; null, když úložiště není k dispozici.
        /// </summary>
        private FormPreferencesWrapper preferences()
        {
            IUserPreferencesPersistor persistor = UIHelper.GetUserPreferencesPersistor();
            // The key is the full type name, so all instances of one window class share a single
            // set of values.
            return persistor == null ? null : new FormPreferencesWrapper(this.GetType().FullName, persistor);
        }

        /// <summary>
        /// Zapíše polohu a velikost okna; odvozená okna přidají své hodnoty a uloží.
        /// </summary>
        protected virtual FormPreferencesWrapper SaveUserPreferences()
        {
            FormPreferencesWrapper form = preferences();
            if (form != null)
            {
                // When the window is maximized or minimized, RestoreBounds holds the normal-state
                // rectangle. This is stored as "X,Y,W,H", for example "100,50,800,600".
                Rectangle bounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
                form["Bounds"] = string.Format("{0},{1},{2},{3}", bounds.X, bounds.Y, bounds.Width, bounds.Height);
                // A minimized window is stored as Normal, so it never reopens minimized.
                form["WindowState"] = this.WindowState == FormWindowState.Maximized ? "Maximized" : "Normal";
            }
            // The wrapper, or null, is returned so that overrides can add their own values to the
            // same key.
            return form;
        }

        /// <summary>
        /// Obnoví polohu a velikost okna uložené posledně.
        /// </summary>
        protected virtual FormPreferencesWrapper RestoreUserPreferences()
        {
            FormPreferencesWrapper form = preferences();
            // Without a store, or without saved bounds, the window keeps its default centered
            // placement.
            if (form != null && !string.IsNullOrEmpty(form["Bounds"]))
            {
                string[] b = form["Bounds"].Split(',');
                this.StartPosition = FormStartPosition.Manual;
                // The value must be four comma-separated integers; malformed text makes int.Parse
                // or the array index throw here.
                this.Bounds = new Rectangle(int.Parse(b[0]), int.Parse(b[1]), int.Parse(b[2]), int.Parse(b[3]));
                if (form["WindowState"] == "Maximized")
                {
                    // The bounds are set first, so un-maximizing later returns the window to the
                    // saved rectangle.
                    this.WindowState = FormWindowState.Maximized;
                }
            }
            return form;
        }
    }
}
