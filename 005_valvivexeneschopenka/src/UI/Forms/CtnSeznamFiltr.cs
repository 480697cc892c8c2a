/*
 * Provides a side panel of search criteria, where each criterion pairs a checkbox with an input
 * and the private getters return the input's value only while its checkbox is checked, otherwise
 * an empty string, zero or a 1900 date. Filtr loads the controls from an XML document rooted at
 * "filtr" and also stores two values that have no control. NactiData reads all the getters and
 * sends them, along with those stored values, to WsServices.DejSeznamAsObject. The Load handler
 * fills in default dates only when no period is already set, so calling Filtr before the first
 * show keeps its dates.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using valvivex.eNeschopenka;

#endregion

namespace valvivex.eNeschopenka.UI.Forms
{
    public class CtnSeznamFiltr : UserControl
    {
        private IContainer components = null;
        private Panel pnlFiltr;
        private TextBox teDPN;
        private CheckBox chbDPN;
        private ComboBox cbStavPodani;
        private CheckBox chbStavPodani;
        private ComboBox cbTypPodani;
        private CheckBox chbTypPodani;
        private TextBox teRC;
        private CheckBox chbRC;
        private CheckBox chbICPE;
        private TextBox teICO;
        private CheckBox chbICO;
        private DateTimePicker teDatumDo;
        private DateTimePicker teDatumOd;
        private CheckBox chbObdobi;
        private Label lblNadpis;
        private CheckBox chbMy;
        public TextBox teICPE;

        public CtnSeznamFiltr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When the period checkbox is unchecked this returns 1.1.1900. That value is below the
        /// 1.1.2000 threshold the Load handler tests, which is how Load knows to apply its
        /// defaults.
        /// </summary>
        private DateTime datumOd
        {
            get
            {
                if (chbObdobi.Checked == false)
                {
                    return DateTime.Parse("1.1.1900");
                }

                return teDatumOd.Value;
            }
        }

        private DateTime datumDo
        {
            get
            {
                if (chbObdobi.Checked == false)
                {
                    return DateTime.Parse("1.1.1900");
                }

                return teDatumDo.Value;
            }
        }

        private string typPodani
        {
            get
            {
                if (chbTypPodani.Checked == false)
                {
                    return "";
                }

                return cbTypPodani.Text;
            }
        }

        /// <summary>
        /// Returns the uppercased first letter of the selected item, except "N", which gives an
        /// empty string. For example, "O - Odesláno" gives "O", and "N - Neodeslané" gives "", the
        /// same as an unchecked box. The "N" test runs before ToUpper, and it matches because every
        /// item starts with an uppercase letter.
        /// </summary>
        private string stavPodani
        {
            get
            {
                if ((chbStavPodani.Checked == true) && (cbStavPodani.Text.Length > 0) &&
                    (cbStavPodani.Text.Substring(0, 1) != "N"))
                {
                  
                  return cbStavPodani.Text.Substring(0, 1).ToUpper();
                }

              
                return "";
            }
        }

    /// <summary>
    /// Unlike the private stavPodani used for the query, this returns "N" as well when that item is
    /// selected.
    /// </summary>
    public string StavPodani
        {
            get
            {
                if ((chbStavPodani.Checked == true) && (cbStavPodani.Text.Length > 0)) 
                {
                  return cbStavPodani.Text.Substring(0, 1).ToUpper();
                }

              
                return "";
            }
        }
        
        private string ico
        {
            get
            {
                if (chbICO.Checked == false)
                {
                    return "";
                }

                return teICO.Text;
            }
        }

        private string icpe
        {
            get
            {
                if (chbICPE.Checked == false)
                {
                    return "";
                }

                return teICPE.Text;
            }
        }

        private string rc
        {
            get
            {
                if (chbRC.Checked == false)
                {
                    return "";
                }

                return teRC.Text;
            }
        }

        private string dpn
        {
            get
            {
                if (chbDPN.Checked == false)
                {
                    return "";
                }

                return teDPN.Text;
            }
        }

        /// <summary>
        /// Backing value for userId. The getter returns it only while chbMy is checked and returns
        /// 0 otherwise, and chbMy is created hidden.
        /// </summary>
        private int _userId;
        public int userId {
          get 
          {
            if (chbMy.Checked == false)
            {
              return 0;
            }
            return _userId;
          }
          set 
          {
            _userId = value;
          }
        }

        /// <summary>
        /// Neither of these has a control; Filtr sets them and NactiData passes them unchanged to
        /// the query.
        /// </summary>
        private int idProtokol{get;set;}
        private string cssevidcislo { get; set; } = "";
        /// <summary>
        /// Each input is enabled only when isEnabled is true and its own checkbox is checked, so
        /// re-enabling does not unlock inputs whose criterion is off. DoEvents lets pending window
        /// messages run before returning.
        /// </summary>
        public void SetEnabled(bool isEnabled)
        {
            chbDPN.Enabled = isEnabled;
            teDPN.Enabled = (isEnabled && chbDPN.Checked);

            chbICO.Enabled = isEnabled;
            teICO.Enabled = (isEnabled && chbICO.Checked);

            chbICPE.Enabled = isEnabled;
            teICPE.Enabled = (isEnabled && chbICPE.Checked);

            chbMy.Enabled = isEnabled;

            chbObdobi.Enabled = isEnabled;
            teDatumOd.Enabled = (isEnabled && chbObdobi.Checked);
            teDatumDo.Enabled = (isEnabled && chbObdobi.Checked);

            chbRC.Enabled = isEnabled;
            teRC.Enabled = (isEnabled && chbRC.Checked);

            chbStavPodani.Enabled = isEnabled;
            cbStavPodani.Enabled = (isEnabled && chbStavPodani.Checked);

            chbTypPodani.Enabled = isEnabled;
            cbTypPodani.Enabled = (isEnabled && chbTypPodani.Checked);

            Application.DoEvents();
        }

        /// <summary>
        /// Only elements present in the XML change the controls; a missing element leaves whatever
        /// was set before, so repeated calls accumulate. Setting Checked to true raises the
        /// matching CheckedChanged handler, which enables and focuses that input.
        /// </summary>
        public void Filtr(XmlDocument filtr)
        {
            
            if (XmlTool.SelectSingleNode(filtr, "filtr/idprotokol") != null)
            {
                int idp =0 ;
                // A value that does not parse as an int leaves idProtokol unchanged.
                if(int.TryParse(XmlTool.SelectSingleNode(filtr, "filtr/idprotokol").InnerXml.ToString(), out idp))
                  idProtokol = idp;
            }
            // The period is applied only when both dates exist and both parse, and only their Date
            // parts are kept. If either is missing or invalid, the checkbox and pickers stay as
            // they were.
            if (XmlTool.SelectSingleNode(filtr, "filtr/datumod") != null 
            && XmlTool.SelectSingleNode(filtr, "filtr/datumdo") != null 
            && DateTime.TryParse(XmlTool.SelectSingleNode(filtr, "filtr/datumod").InnerXml.ToString(), out var datumod) 
            && DateTime.TryParse(XmlTool.SelectSingleNode(filtr, "filtr/datumdo").InnerXml.ToString(), out var datumdo))
            {
              chbObdobi.Checked = true;
              teDatumOd.Value = datumod.Date;
              teDatumDo.Value = datumdo.Date;
            }
            if (XmlTool.SelectSingleNode(filtr, "filtr/ico") != null)
            {
                chbICO.Checked = true;
                teICO.Text = XmlTool.SelectSingleNode(filtr, "filtr/ico").InnerXml.ToString();
            }
            if (XmlTool.SelectSingleNode(filtr, "filtr/icpe") != null)
            {
                chbICPE.Checked = true;
                teICPE.Text = XmlTool.SelectSingleNode(filtr, "filtr/icpe").InnerXml.ToString();
            }
            if (XmlTool.SelectSingleNode(filtr, "filtr/rc") != null)
            {
                chbRC.Checked = true;
                // Spaces and slashes are removed so the text fits the digit-only input. For
                // example, "850101/1234" becomes "8501011234".
                teRC.Text = XmlTool.SelectSingleNode(filtr, "filtr/rc").InnerXml.ToString().Replace(" ","").Replace("/","");
            }

            if (XmlTool.SelectSingleNode(filtr, "filtr/cislodpn") != null)
            {
                chbDPN.Checked = true;
                teDPN.Text = XmlTool.SelectSingleNode(filtr, "filtr/cislodpn").InnerXml.ToString();
            }
            // This value is stored with no checkbox, so once loaded it is sent with every later
            // query.
            if (XmlTool.SelectSingleNode(filtr, "filtr/csszevidcislo") != null)
            {
                cssevidcislo = XmlTool.SelectSingleNode(filtr, "filtr/csszevidcislo").InnerXml.ToString();
            }
            if (XmlTool.SelectSingleNode(filtr, "filtr/stav") != null)
            {
                chbStavPodani.Checked = true;
                // Each index is a position in cbStavPodani's item list built in
                // InitializeComponent, so that list's order must stay in step with these cases.
                // Index 4 ("E") has no case here, so "E" and any unknown code fall to default,
                // which unchecks the criterion.
                switch (XmlTool.SelectSingleNode(filtr, "filtr/stav").InnerXml.ToString())
                {
                    case "B":   // - Blokováno
                        cbStavPodani.SelectedIndex = 0;
                        break;
                    case "F":   // - Chyba
                        cbStavPodani.SelectedIndex = 1;
                        break;
                    case "N":   // - Neodeslané
                        cbStavPodani.SelectedIndex = 2;
                        break;
                    case "O":   // - Odesláno
                        cbStavPodani.SelectedIndex = 3;
                        break;
                    case "P":   // - Vytištěno
                        cbStavPodani.SelectedIndex = 5;
                        break;
                    case "S":   // - Odesíláno
                        cbStavPodani.SelectedIndex = 6;
                        break;
                    case "X":   // - Blokováno automatem
                        cbStavPodani.SelectedIndex = 7;
                        break;

                    default:
                        chbStavPodani.Checked = false;
                        break;
                }

                cbStavPodani.Text = XmlTool.SelectSingleNode(filtr, "filtr/stav").InnerXml.ToString();
            }
        }

        /// <summary>
        /// Any exception from creating the service or from the call is logged and swallowed, and
        /// null is returned. Callers must therefore handle a null result.
        /// </summary>
        public SeznamProtokolu NactiData(string uri)
        {
            SeznamProtokolu data = null;

            try
            {

                WsServices objWsService = new WsServices();
                // Each filter getter yields an empty string, 0 or 1.1.1900 for an unchecked
                // criterion, so only checked criteria carry real values.
                data = objWsService.DejSeznamAsObject(uri, userId, idProtokol, dpn, typPodani, ico, icpe, stavPodani,
                  cssevidcislo, rc, datumOd, datumDo, "");
            }
            catch (Exception ex)
            {
                valvivex.eneschopenka.logger.Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
            }

            return (data);
        }

        /// <summary>
        /// This and the handlers below enable their input from the checkbox alone, without regard
        /// to SetEnabled. When checked, they move focus to the input.
        /// </summary>
        private void chbTypPodani_CheckedChanged(object sender, EventArgs e)
        {
            cbTypPodani.Enabled = (chbTypPodani.Checked);

            if (chbTypPodani.Checked == true)
            {
                cbTypPodani.Focus();
            }
        }

        private void chbStavPodani_CheckedChanged(object sender, EventArgs e)
        {
            cbStavPodani.Enabled = (chbStavPodani.Checked);

            if (chbStavPodani.Checked == true)
            {
                cbStavPodani.Focus();
            }
        }

        private void chbObdobi_CheckedChanged(object sender, EventArgs e)
        {
            teDatumDo.Enabled = (chbObdobi.Checked);
            teDatumOd.Enabled = (chbObdobi.Checked);

            if (chbObdobi.Checked == true)
            {
                teDatumOd.Focus();
            }
        }

        private void chbICO_CheckedChanged(object sender, EventArgs e)
        {
            teICO.Enabled = (chbICO.Checked);

            if (chbICO.Checked == true)
            {
                teICO.Focus();
            }
        }

        private void chbICPE_CheckedChanged(object sender, EventArgs e)
        {
            teICPE.Enabled = (chbICPE.Checked);

            if (chbICPE.Checked == true)
            {
                teICPE.Focus();
            }
        }

        private void chbRC_CheckedChanged(object sender, EventArgs e)
        {
            teRC.Enabled = (chbRC.Checked);

            if (chbRC.Checked == true)
            {
                teRC.Focus();
            }
        }

        private void chbDPN_CheckedChanged(object sender, EventArgs e)
        {
            teDPN.Enabled = (chbDPN.Checked);

            if (chbDPN.Checked == true)
            {
                teDPN.Focus();
            }
        }

        private void CtnFrontaFiltr_Load(object sender, EventArgs e)
        {
            // Both dates get their defaults only when no period was set before the first show,
            // e.g. by Filtr.
            if (datumDo < DateTime.Parse("1.1.2000"))
            {
                // This also runs when the period is unchecked, because datumDo then reports
                // 1.1.1900. A period loaded by Filtr with a date before 2000 is overwritten as
                // well.
                teDatumDo.Value = DateTime.Now.Date;
            }
            if (datumOd < DateTime.Parse("1.1.2000"))
            {
                // The start date defaults to two weeks before today, with the time cleared.
                teDatumOd.Value = DateTime.Now.AddDays(-14).Date;
            }
        }

        /// <summary>
        /// This handler is shared by teICO, teICPE, teRC and teDPN. Setting Handled to true
        /// swallows the key, so only characters char.IsDigit accepts and backspace (code 8) reach
        /// the box.
        /// </summary>
        private void teICO_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !((char.IsDigit(e.KeyChar) || (e.KeyChar == 8)));
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose; the base class handles
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: every input starts disabled to match its unchecked checkbox, and all
        /// event handlers are wired here. The order of cbStavPodani's items is what Filtr's
        /// SelectedIndex values refer to.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFiltr = new System.Windows.Forms.Panel();
            this.chbMy = new System.Windows.Forms.CheckBox();
            this.teDPN = new System.Windows.Forms.TextBox();
            this.chbDPN = new System.Windows.Forms.CheckBox();
            this.cbStavPodani = new System.Windows.Forms.ComboBox();
            this.chbStavPodani = new System.Windows.Forms.CheckBox();
            this.cbTypPodani = new System.Windows.Forms.ComboBox();
            this.chbTypPodani = new System.Windows.Forms.CheckBox();
            this.teRC = new System.Windows.Forms.TextBox();
            this.chbRC = new System.Windows.Forms.CheckBox();
            this.teICPE = new System.Windows.Forms.TextBox();
            this.chbICPE = new System.Windows.Forms.CheckBox();
            this.teICO = new System.Windows.Forms.TextBox();
            this.chbICO = new System.Windows.Forms.CheckBox();
            this.teDatumDo = new System.Windows.Forms.DateTimePicker();
            this.teDatumOd = new System.Windows.Forms.DateTimePicker();
            this.chbObdobi = new System.Windows.Forms.CheckBox();
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlFiltr.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFiltr
            // 
            this.pnlFiltr.Controls.Add(this.chbMy);
            this.pnlFiltr.Controls.Add(this.teDPN);
            this.pnlFiltr.Controls.Add(this.chbDPN);
            this.pnlFiltr.Controls.Add(this.cbStavPodani);
            this.pnlFiltr.Controls.Add(this.chbStavPodani);
            this.pnlFiltr.Controls.Add(this.cbTypPodani);
            this.pnlFiltr.Controls.Add(this.chbTypPodani);
            this.pnlFiltr.Controls.Add(this.teRC);
            this.pnlFiltr.Controls.Add(this.chbRC);
            this.pnlFiltr.Controls.Add(this.teICPE);
            this.pnlFiltr.Controls.Add(this.chbICPE);
            this.pnlFiltr.Controls.Add(this.teICO);
            this.pnlFiltr.Controls.Add(this.chbICO);
            this.pnlFiltr.Controls.Add(this.teDatumDo);
            this.pnlFiltr.Controls.Add(this.teDatumOd);
            this.pnlFiltr.Controls.Add(this.chbObdobi);
            this.pnlFiltr.Controls.Add(this.lblNadpis);
            this.pnlFiltr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFiltr.Location = new System.Drawing.Point(0, 0);
            this.pnlFiltr.Name = "pnlFiltr";
            this.pnlFiltr.Padding = new System.Windows.Forms.Padding(5);
            this.pnlFiltr.Size = new System.Drawing.Size(120, 414);
            this.pnlFiltr.TabIndex = 2;
            // 
            // chbMy
            // 
            this.chbMy.AutoSize = true;
            this.chbMy.Location = new System.Drawing.Point(5, 383);
            this.chbMy.Name = "chbMy";
            this.chbMy.Size = new System.Drawing.Size(81, 17);
            this.chbMy.TabIndex = 31;
            this.chbMy.Text = "Pouze moje";
            this.chbMy.UseVisualStyleBackColor = true;
            this.chbMy.Visible = false;
            // 
            // teDPN
            // 
            this.teDPN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.teDPN.Enabled = false;
            this.teDPN.Location = new System.Drawing.Point(5, 355);
            this.teDPN.MaxLength = 18;
            this.teDPN.Name = "teDPN";
            this.teDPN.Size = new System.Drawing.Size(110, 20);
            this.teDPN.TabIndex = 30;
            this.teDPN.WordWrap = false;
            this.teDPN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.teICO_KeyPress);
            // 
            // chbDPN
            // 
            this.chbDPN.AutoSize = true;
            this.chbDPN.Location = new System.Drawing.Point(5, 337);
            this.chbDPN.Name = "chbDPN";
            this.chbDPN.Size = new System.Drawing.Size(79, 17);
            this.chbDPN.TabIndex = 29;
            this.chbDPN.Text = "Číslo DPN:";
            this.chbDPN.UseVisualStyleBackColor = true;
            this.chbDPN.CheckedChanged += new System.EventHandler(this.chbDPN_CheckedChanged);
            // 
            // cbStavPodani
            // 
            this.cbStavPodani.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbStavPodani.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStavPodani.DropDownWidth = 200;
            this.cbStavPodani.Enabled = false;
            this.cbStavPodani.FormattingEnabled = true;
            this.cbStavPodani.ItemHeight = 13;
            this.cbStavPodani.Items.AddRange(new object[] {
            "B - Blokováno",
            "F - Chyba",
            "N - Neodeslané",
            "O - Odesláno",
            "E - Exportované",
            "P - Vytištěno",
            "S - Odesíláno",
            "X - Blokováno automatem"});
            this.cbStavPodani.Location = new System.Drawing.Point(5, 171);
            this.cbStavPodani.Name = "cbStavPodani";
            this.cbStavPodani.Size = new System.Drawing.Size(110, 21);
            this.cbStavPodani.TabIndex = 28;
            // 
            // chbStavPodani
            // 
            this.chbStavPodani.AutoSize = true;
            this.chbStavPodani.Location = new System.Drawing.Point(7, 147);
            this.chbStavPodani.Name = "chbStavPodani";
            this.chbStavPodani.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.chbStavPodani.Size = new System.Drawing.Size(88, 22);
            this.chbStavPodani.TabIndex = 27;
            this.chbStavPodani.Text = "Stav podání:";
            this.chbStavPodani.UseVisualStyleBackColor = true;
            this.chbStavPodani.CheckedChanged += new System.EventHandler(this.chbStavPodani_CheckedChanged);
            // 
            // cbTypPodani
            // 
            this.cbTypPodani.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTypPodani.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypPodani.Enabled = false;
            this.cbTypPodani.FormattingEnabled = true;
            this.cbTypPodani.Items.AddRange(new object[] {
            "RDPN1",
            "RDPN3",
            "PTDPN",
            "HOL",
            "ZOLUSU",
            "ZOLUSOU",
            "ZUSPVY",
            "ZPNPUS"});
            this.cbTypPodani.Location = new System.Drawing.Point(5, 121);
            this.cbTypPodani.Name = "cbTypPodani";
            this.cbTypPodani.Size = new System.Drawing.Size(110, 21);
            this.cbTypPodani.TabIndex = 26;
            // 
            // chbTypPodani
            // 
            this.chbTypPodani.AutoSize = true;
            this.chbTypPodani.Location = new System.Drawing.Point(5, 97);
            this.chbTypPodani.Name = "chbTypPodani";
            this.chbTypPodani.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.chbTypPodani.Size = new System.Drawing.Size(84, 22);
            this.chbTypPodani.TabIndex = 25;
            this.chbTypPodani.Text = "Typ podání:";
            this.chbTypPodani.UseVisualStyleBackColor = true;
            this.chbTypPodani.CheckedChanged += new System.EventHandler(this.chbTypPodani_CheckedChanged);
            // 
            // teRC
            // 
            this.teRC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.teRC.Enabled = false;
            this.teRC.Location = new System.Drawing.Point(5, 310);
            this.teRC.MaxLength = 10;
            this.teRC.Name = "teRC";
            this.teRC.Size = new System.Drawing.Size(110, 20);
            this.teRC.TabIndex = 24;
            this.teRC.WordWrap = false;
            this.teRC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.teICO_KeyPress);
            // 
            // chbRC
            // 
            this.chbRC.AutoSize = true;
            this.chbRC.Location = new System.Drawing.Point(5, 292);
            this.chbRC.Name = "chbRC";
            this.chbRC.Size = new System.Drawing.Size(88, 17);
            this.chbRC.TabIndex = 23;
            this.chbRC.Text = "RČ pacienta:";
            this.chbRC.UseVisualStyleBackColor = true;
            this.chbRC.CheckedChanged += new System.EventHandler(this.chbRC_CheckedChanged);
            // 
            // teICPE
            // 
            this.teICPE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.teICPE.Enabled = false;
            this.teICPE.Location = new System.Drawing.Point(5, 263);
            this.teICPE.MaxLength = 8;
            this.teICPE.Name = "teICPE";
            this.teICPE.Size = new System.Drawing.Size(110, 20);
            this.teICPE.TabIndex = 22;
            this.teICPE.WordWrap = false;
            this.teICPE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.teICO_KeyPress);
            // 
            // chbICPE
            // 
            this.chbICPE.AutoSize = true;
            this.chbICPE.Location = new System.Drawing.Point(5, 240);
            this.chbICPE.Name = "chbICPE";
            this.chbICPE.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.chbICPE.Size = new System.Drawing.Size(53, 22);
            this.chbICPE.TabIndex = 21;
            this.chbICPE.Text = "IČPE:";
            this.chbICPE.UseVisualStyleBackColor = true;
            this.chbICPE.CheckedChanged += new System.EventHandler(this.chbICPE_CheckedChanged);
            // 
            // teICO
            // 
            this.teICO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.teICO.Enabled = false;
            this.teICO.Location = new System.Drawing.Point(5, 217);
            this.teICO.MaxLength = 8;
            this.teICO.Name = "teICO";
            this.teICO.Size = new System.Drawing.Size(110, 20);
            this.teICO.TabIndex = 20;
            this.teICO.WordWrap = false;
            this.teICO.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.teICO_KeyPress);
            // 
            // chbICO
            // 
            this.chbICO.AutoSize = true;
            this.chbICO.Location = new System.Drawing.Point(5, 195);
            this.chbICO.Name = "chbICO";
            this.chbICO.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.chbICO.Size = new System.Drawing.Size(47, 22);
            this.chbICO.TabIndex = 19;
            this.chbICO.Text = "IČO:";
            this.chbICO.UseVisualStyleBackColor = true;
            this.chbICO.CheckedChanged += new System.EventHandler(this.chbICO_CheckedChanged);
            // 
            // teDatumDo
            // 
            this.teDatumDo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.teDatumDo.Enabled = false;
            this.teDatumDo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.teDatumDo.Location = new System.Drawing.Point(5, 71);
            this.teDatumDo.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.teDatumDo.Name = "teDatumDo";
            this.teDatumDo.Size = new System.Drawing.Size(110, 20);
            this.teDatumDo.TabIndex = 18;
            // 
            // teDatumOd
            // 
            this.teDatumOd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.teDatumOd.Enabled = false;
            this.teDatumOd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.teDatumOd.Location = new System.Drawing.Point(5, 44);
            this.teDatumOd.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.teDatumOd.Name = "teDatumOd";
            this.teDatumOd.Size = new System.Drawing.Size(110, 20);
            this.teDatumOd.TabIndex = 17;
            // 
            // chbObdobi
            // 
            this.chbObdobi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chbObdobi.AutoSize = true;
            this.chbObdobi.Location = new System.Drawing.Point(5, 20);
            this.chbObdobi.Name = "chbObdobi";
            this.chbObdobi.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.chbObdobi.Size = new System.Drawing.Size(102, 22);
            this.chbObdobi.TabIndex = 16;
            this.chbObdobi.Text = "Období podání:";
            this.chbObdobi.UseVisualStyleBackColor = true;
            this.chbObdobi.CheckedChanged += new System.EventHandler(this.chbObdobi_CheckedChanged);
            // 
            // lblNadpis
            // 
            this.lblNadpis.AutoSize = true;
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNadpis.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
            this.lblNadpis.Location = new System.Drawing.Point(5, 5);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(61, 15);
            this.lblNadpis.TabIndex = 15;
            this.lblNadpis.Text = "Omezení:";
            // 
            // CtnSeznamFiltr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlFiltr);
            this.Name = "CtnSeznamFiltr";
            this.Size = new System.Drawing.Size(120, 414);
            this.Load += new System.EventHandler(this.CtnFrontaFiltr_Load);
            this.pnlFiltr.ResumeLayout(false);
            this.pnlFiltr.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
