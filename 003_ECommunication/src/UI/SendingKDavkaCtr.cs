/*
 * A panel that summarises a KDAVKA file: a caption with a checkbox that switches between a table
 * of the file's D records and a notice panel. SetKDavkaContent parses the text with
 * KDavka.ParseDRowOnly and adds one row of six labels per record under the header row built by the
 * designer. If parsing fails, it adds an error label instead. The checkbox, the SendKDavkaChecked
 * property and the visibility of the two panels are all kept in step by OnKDavkaCheckedChanged.
 * AfterLoad copies SendKDavkaChecked into the checkbox after loading, and the caption label
 * toggles the checkbox only while the checkbox is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using ECommunication.HIFileObjects;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;

namespace ECommunication.UI
{
    /// <summary>
    /// Komponenta s přehledem důležitých informací o souboru KDAVKA.XXX, který se uživateli zobrazuje v dialogu pro odesílání (tedy v <see cref="FormASIMessageSend"/>).
    /// </summary>
    internal partial class SendingKDavkaCtr : UserControl
    {
        ///<summary>
        ///Konstruktor.
        ///</summary>
        public SendingKDavkaCtr()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Nadpis - bývá to jméno souboru KDAVKA.XXX, který se odesílá - z tohoto důvodu to není Label.
        /// Pokud je <see cref="UserControl.Visible">Visible=false</see> nevidí se celá komponenta - podobně jako u všech ostatních controls.
        /// </summary>
        [Category("Behavior"),
        Browsable(true),
        DefaultValue(""),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                // The caption text is stored only in labCaption, so reading and writing Text both
                // go straight to that label.
                return this.labCaption.Text;
            }
            set
            {
                this.labCaption.Text = value;
            }
        }

        /// <summary>
        /// Obsah KDAVKY který bude odeslán - předaný metodě <see cref="SetKDavkaContent"/>. 
        /// </summary>
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string KDavkaContent
        {
            get;
            private set;
        }

        /// <summary>
        /// true když se nastaví parametr pro checkbox.
        /// </summary>
        [Category("Behavior"),
        Browsable(true),
        DefaultValue(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool SendKDavkaChecked { get; set; }

        /// <summary>
        /// Overridnutá metoda.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // BeginInvoke defers AfterLoad until the current message has been processed, so OnLoad
            // finishes before the checkbox is set. In design mode AfterLoad is not run at all.
            if (!UIHelper.IsDesignMode(this))
                this.BeginInvoke(new MethodInvoker(this.AfterLoad));
        }

        /// <summary>
        /// nastaví SendKDavkaChecked hodnotu do checkboxu
        /// </summary>
        private void AfterLoad()
        {
            // If this value differs from the checkbox's current state, CheckedChanged fires and
            // the panels are switched. If it is equal, nothing fires and the designer's panel
            // visibility stays as it is.
            this.chbCaption.Checked = SendKDavkaChecked;
        }

        /// <summary>
        /// Dynamicky vytvoří jeden label s chybou.
        /// </summary>
        /// <param name="errMessage"></param>
        private void AddErrorMessage(string errMessage)
        {

            Label l = new Label();
            l.AutoSize = true;
            l.ForeColor = Color.DarkRed;
            l.Name = "lErr";
            l.Dock = DockStyle.Top;
            l.Text = errMessage;

            // The label goes into pnlKDavka, which is visible only while the checkbox is checked.
            pnlKDavka.Controls.Add(l);
        }

        /// <summary>
        /// Naplní komponentu s podrobnostmi dle předaného souboru.
        /// </summary>
        /// <param name="kdavkaContent"></param>
        public void SetKDavkaContent(string kdavkaContent)
        {
            List<HIRecord> htDetailsList = new List<HIRecord>();

            try
            {
                // Only KDavkaParseException is caught here; any other exception from parsing
                // reaches the caller.
                htDetailsList = KDavka.ParseDRowOnly(kdavkaContent);
            }
            catch (KDavkaParseException ex)
            {
                this.AddErrorMessage(ex.Message);
                // On a parse failure KDavkaContent keeps its previous value, which is null if
                // content was never set.
                return;
            }

            // The content is stored only after a successful parse.
            this.KDavkaContent = kdavkaContent;

            /// vytvoření počtu řádků v tabulce
            this.tlp1.RowCount = htDetailsList.Count + 1;

            // Row 0 holds the header labels from the designer, so record i goes into row i + 1.
            // For example, two records fill rows 1 and 2 of a table with RowCount 3.
            for (int i = 0; i < htDetailsList.Count; i++)
            {
                this.tlp1.RowStyles.Add(new RowStyle());
                HIRecord htDetails = htDetailsList[i];

                Label labDtyp = new Label();
                labDtyp.Text = htDetails["DTYP"].Value;
                labDtyp.AutoSize = true;
                labDtyp.Margin = new System.Windows.Forms.Padding(3);
                this.tlp1.Controls.Add(labDtyp, 0, (i + 1));

                Label labDesc = new Label();
                // The description comes from the Davka object created for this DTYP value with a
                // default Version.
                labDesc.Text = Davka.Create(htDetails["DTYP"].Value, new Version()).Description;
                labDesc.AutoSize = true;
                labDesc.Margin = new System.Windows.Forms.Padding(3);
                this.tlp1.Controls.Add(labDesc, 1, (i + 1));

                Label labChar = new Label();
                // GetCHARText throws for any code other than P or O. This method does not catch
                // that exception, so rows that were already added stay in the table.
                labChar.Text = this.GetCHARText(htDetails["CHAR"].Value.Trim());
                labChar.AutoSize = true;
                labChar.Margin = new System.Windows.Forms.Padding(3);
                this.tlp1.Controls.Add(labChar, 2, (i + 1));

                Label labDcid = new Label();
                labDcid.Text = htDetails["DCID"].Value.Trim();
                labDcid.AutoSize = true;
                labDcid.Margin = new System.Windows.Forms.Padding(3);
                this.tlp1.Controls.Add(labDcid, 3, (i + 1));

                Label labBody = new Label();
                labBody.Text = htDetails["DBODY"].Value.Trim();
                labBody.AutoSize = true;
                labBody.Margin = new System.Windows.Forms.Padding(3);
                this.tlp1.Controls.Add(labBody, 4, (i + 1));

                Label labFin = new Label();
                // Every dot becomes a comma, so "123.50" is shown as "123,50".
                labFin.Text = htDetails["DFIN"].Value.Trim().Replace('.', ',');
                labFin.AutoSize = true;
                labFin.Margin = new System.Windows.Forms.Padding(3);
                this.tlp1.Controls.Add(labFin, 5, (i + 1));
            }
        }

        /// <summary>
        /// Maps the trimmed CHAR code to a resource text. For example, "P" gives Resources.CHAR_P,
        /// and any other code throws NotImplementedException with the code in its message.
        /// </summary>
        private string GetCHARText(string charCode)
        {
            switch (charCode)
            {
                case "P":
                    return Resources.CHAR_P;
                case "O":
                    return Resources.CHAR_O;

                default:
                    throw new NotImplementedException(string.Format("Charakter dávky = '{0}'", charCode));
            }
        }
        public void SetCheckboxVisible(bool visible)
        {
            // Hiding the checkbox also stops labCaption_Click from toggling it.
            this.chbCaption.Visible = visible;
        }
        public void SetSendKDavkaChecked(bool send)
        {
            // If the checkbox already holds this value, CheckedChanged does not fire. The explicit
            // call below therefore still syncs the property and the panels; when the event does
            // fire, the same update simply runs twice.
            this.chbCaption.Checked = send;
            this.OnKDavkaCheckedChanged(send);
        }

        #region UI Events
        /// <summary>
        /// The single place where the property and both panels are updated: checked shows the
        /// record table, unchecked shows the notice.
        /// </summary>
        private void OnKDavkaCheckedChanged(bool check)
        {
            this.SendKDavkaChecked = check;
            this.pnlKDavka.Visible = check;
            this.pnlNoKDavka.Visible = !check;
        }
        private void chbKDavka_CheckedChanged(object sender, EventArgs e)
        {
            this.OnKDavkaCheckedChanged(this.chbCaption.Checked);
        }
        private void labCaption_Click(object sender, EventArgs e)
        {
            // Clicks on the caption act like clicks on the checkbox, but only while the checkbox
            // is shown.
            if (this.chbCaption.Visible)
                this.chbCaption.Checked = !this.chbCaption.Checked;
        }
        #endregion
    }
}
