/*
 * A modal detail window for one record. OnLoad fills a header with patient, number, part and
 * states. It lists the stored history, adding the CSSZ error text only for rejected records, and
 * shows the stored form XML as a fully expanded tree. EpnSqlClient and NeschopenkaProDetail must
 * be set before the form loads; without a record it stays empty.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.Tools.UI.Common;

namespace valvivex.eneschopenka.UI.NeschopenkaDetail
{
    /// <summary>
    /// Detail neschopenky: pacient, číslo, díl a stav, historie, text chyby z ČSSZ a formulář HPN jako strom.
    /// </summary>
    internal class NeschopenkaDetailFrm : GraphicBaseFrm
    {
        private readonly Label lblHlavicka;
        private readonly TreeView tvFormular;
        private readonly TextBox txtHistorie;
        private readonly Button btnZavrit;

        internal EpnSqlClient EpnSqlClient { get; set; }

        internal Neschopenka NeschopenkaProDetail { get; set; }

        /// <summary>
        /// The base form receives the shared scaling factor, as the grid columns in the queue do.
        /// </summary>
        public NeschopenkaDetailFrm() : base(UIHelper.FormScalingFactor)
        {
            Text = "Detail neschopenky";
            Size = new Size(720, 560);
            HelpTopic = "cgmesky_fronta.htm";

            lblHlavicka = new Label();
            lblHlavicka.Name = "lblHlavicka";
            lblHlavicka.Dock = DockStyle.Top;
            lblHlavicka.Height = 60;
            txtHistorie = new TextBox();
            txtHistorie.Name = "txtHistorie";
            txtHistorie.Multiline = true;
            txtHistorie.ReadOnly = true;
            txtHistorie.ScrollBars = ScrollBars.Vertical;
            txtHistorie.Dock = DockStyle.Bottom;
            txtHistorie.Height = 120;
            tvFormular = new TreeView();
            tvFormular.Name = "tvFormular";
            tvFormular.Dock = DockStyle.Fill;
            btnZavrit = new Button();
            btnZavrit.Name = "btnZavrit";
            btnZavrit.Text = "Zavřít";
            btnZavrit.Dock = DockStyle.Bottom;
            btnZavrit.DialogResult = DialogResult.OK;
            pnlContainer.Controls.Add(tvFormular);
            pnlContainer.Controls.Add(lblHlavicka);
            pnlContainer.Controls.Add(txtHistorie);
            pnlContainer.Controls.Add(btnZavrit);
            // Both Enter and Esc close the window through this button with DialogResult.OK.
            AcceptButton = btnZavrit;
            CancelButton = btnZavrit;
        }

        public override string Caption
        {
            get { return "Detail neschopenky"; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Neschopenka n = NeschopenkaProDetail;
            // With no record assigned, the controls stay blank.
            if (n == null)
            {
                return;
            }
            lblHlavicka.Text = string.Format("{0}, {1}\r\nČíslo: {2}   Díl: {3}\r\nStav: {4} / {5}",
                n.PacientPrijmeniJmeno, n.PacientRC, NeschopenkaGridRecord.FormatCisloPn(n.VystavilIcpe, n.VystavilPorCislo, n.VystavilCpn), n.Typ, n.StavCssz, n.PrijetiCssz);

            StringBuilder historie = new StringBuilder();
            foreach (ZaznamHistorieNeschopenky z in Neschopenka.GetHistorie(EpnSqlClient, n.Id))
            {
                // Each history line is the time as day.month.year hours:minutes:seconds without
                // leading zeros, two spaces, then the description.
                historie.AppendLine(z.Kdy.ToString("d.M.yyyy H:mm:ss") + "  " + z.Popis);
            }
            XmlElement chyby = Neschopenka.GetChyby(EpnSqlClient, n.Id);
            // The stored error text is added only when the record is marked rejected; errors of
            // failed transfers are not shown.
            if (chyby != null && n.PrijetiCssz == DataTableNeschopenkyPrijetiCssz.Odmitnuto)
            {
                historie.AppendLine("Chyba: " + Neschopenka.SelectStringChyby(chyby));
            }
            txtHistorie.Text = historie.ToString();

            XmlElement formular = Neschopenka.GetXml(EpnSqlClient, n.Id);
            if (formular != null)
            {
                // A null form XML leaves the tree empty.
                tvFormular.Nodes.Add(uzel(formular));
                tvFormular.ExpandAll();
            }
        }

        /// <summary>
        /// Builds the tree recursively. An element whose only child is text becomes a leaf such as
        /// "Typ: 1"; any other element becomes a node named by its local name, with one child node
        /// per child element. Attributes, comments and text mixed with elements are not shown.
        /// </summary>
        private static TreeNode uzel(XmlNode node)
        {
            XmlNode text = node.ChildNodes.Count == 1 && node.FirstChild.NodeType == XmlNodeType.Text ? node.FirstChild : null;
            TreeNode tn = new TreeNode(text == null ? node.LocalName : node.LocalName + ": " + text.Value);
            if (text == null)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        tn.Nodes.Add(uzel(child));
                    }
                }
            }
            return tn;
        }
    }
}
