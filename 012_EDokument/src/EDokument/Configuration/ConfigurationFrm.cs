/*
 * Modal configuration dialog that edits a deep copy of the passed configuration, made by an XML
 * serialize and deserialize round trip. Cancel therefore leaves the caller's object unchanged. Its
 * single tab hosts the timestamp control, which is wired with parameters, controller and the
 * copy's signing and timestamp sections in a fixed order. On OK the children are validated, the
 * control's timestamp section is written back into the copy, and the dialog closes with OK; the
 * caller then reads the configuration field.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EDokument.Configuration.XML;
using EDokument.Tools.UI.Common;
using EDokument.Tools.XML;
using EDokument.UI;

namespace EDokument.Configuration
{
    /// <summary>
    /// Dialog konfigurace: pracuje nad kopií konfigurace, kterou vrací jen po OK. Hostí záložku
    /// časového razítka (ConfControlTimeStamp).
    /// </summary>
    class ConfigurationFrm : GraphicBaseFrm
    {
        internal XmlConfiguration configuration;
        private ConfControlTimeStamp confControlTimeStamp;
        private Button btnOK;
        private Button btnCancel;

        public override string Caption
        {
            get { return "Konfigurace"; }
        }

        internal ConfigurationFrm(XmlConfiguration configuration, Parametry parametry, ParametryQtsWithToken parametryQtsWithToken, ControllerQtsWithToken controllerQtsWithToken)
            : base(UIHelper.FormScalingFactor)
        {
            // Because the form works on a copy, edits only reach the caller if it takes this field
            // after OK.
            this.configuration = copy(configuration);

            this.Text = "Konfigurace";
            this.ClientSize = new System.Drawing.Size(400, 360);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            TabControl tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            TabPage pageTimeStamp = new TabPage("Časové razítko");
            confControlTimeStamp = new ConfControlTimeStamp();
            confControlTimeStamp.Dock = DockStyle.Fill;
            pageTimeStamp.Controls.Add(confControlTimeStamp);
            tabControl.TabPages.Add(pageTimeStamp);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 32;
            btnCancel = new Button();
            btnCancel.Text = "Zrušit";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            buttons.Controls.Add(btnCancel);
            // In a right-to-left flow, Cancel is added first and so sits rightmost, with OK to its
            // left.
            buttons.Controls.Add(btnOK);

            this.pnlContainer.Controls.Add(tabControl);
            this.Controls.Add(buttons);
            // Enter runs btnOK_Click, including validation. Escape presses Cancel, whose
            // DialogResult closes the form.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            // Parametry a kontroler před XmlTimeStamp: jeho nastavení spouští obsluhu zaškrtnutí.
            confControlTimeStamp.Parametry = parametry;
            confControlTimeStamp.ParametryQtsWithToken = parametryQtsWithToken;
            confControlTimeStamp.ControllerQtsWithToken = controllerQtsWithToken;
            confControlTimeStamp.XmlSigningCertificate = this.configuration.SigningCertificate;
            confControlTimeStamp.XmlTimeStamp = this.configuration.TimeStamp;
            confControlTimeStamp.SetEnabled();
            confControlTimeStamp.ShowImage();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If any child fails validation, the dialog stays open and nothing is written back.
            if (this.ValidateChildren())
            {
                this.configuration.TimeStamp = confControlTimeStamp.XmlTimeStamp;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private static XmlConfiguration copy(XmlConfiguration configuration)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XmlHelper.XmlSerializeObjectToStream(configuration, stream, false, null);
                // Rewinds the stream, because serialization leaves the position at the end and
                // deserializing from there would read nothing.
                stream.Position = 0;
                return XmlHelper.XmlDeserializeObjectFromStream<XmlConfiguration>(stream, null, System.Xml.ConformanceLevel.Document);
            }
        }
    }
}
