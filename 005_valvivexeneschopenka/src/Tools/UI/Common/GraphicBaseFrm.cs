/*
 * Base form that adds a fill-docked content panel, sets the title from Caption once the form is
 * shown, and paints a header strip and a footer line. Derived forms override Caption, HeaderBitmap
 * and Footer. OnShown and OnPaint read those overrides on every show or paint, so they control
 * what appears.
 */
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.eNeschopenka.Tools.UI.Common
{
    /// <summary>
    /// Formulář s grafickou hlavičkou (obrázek a titulek) a patičkou
    /// </summary>
    public class GraphicBaseFrm : FormBase
    {
        /// <summary>
        /// Panel pro obsah odvozeného formuláře
        /// </summary>
        protected Panel pnlContainer = new Panel { Name = "pnlContainer", Dock = DockStyle.Fill };

        public GraphicBaseFrm() : this(100) { }

        public GraphicBaseFrm(int scalingFactor) : base(scalingFactor)
        {
            // The panel is added in the constructor, so derived constructors can put their content
            // into pnlContainer.
            Controls.Add(pnlContainer);
        }

        /// <summary>
        /// Zobrazí tlačítko nápovědy v titulku okna
        /// </summary>
        public bool HelpButtonVisible { get { return HelpButton; } set { HelpButton = value; } }

        public virtual string Caption { get { return Text; } }

        public virtual Bitmap HeaderBitmap { get { return null; } }

        public virtual string Footer { get { return ""; } }

        protected override void OnShown(System.EventArgs e)
        {
            // The default Caption returns Text, so without an override the title stays unchanged.
            Text = Caption;
            base.OnShown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The image is stretched to the full client width at a height of 4. For example, a
            // 16×4 image such as Resources.HeaderColor fills the top edge.
            if (HeaderBitmap != null)
                e.Graphics.DrawImage(HeaderBitmap, 0, 0, ClientSize.Width, 4);
            // With a client height of 660 and a font height of 13, the footer is drawn at y = 645.
            if (!string.IsNullOrEmpty(Footer))
                TextRenderer.DrawText(e.Graphics, Footer, Font, new Point(4, ClientSize.Height - Font.Height - 2), ForeColor);
        }
    }
}
