using valvivex.eNeschopenka.UI.Components;
using valvivex.eneschopenka.UI.Tools.UI.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka.UI.Forms.NeschopenkaDetail
{
    public class DetailCtn : UserControl
    {
        /// <summary>
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlButtons;
        private Button btnZavri;
        private RoundCornerPanel roundCornerPanelFill;
        private TabControl tabsDetails;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TextBox txtAisXml;
        private TextBox txtCsszXml;
        private TabPage tabPage1;
        private System.Windows.Forms.Integration.ElementHost elementHostUcho1;
        private TabPage tabPage4;
        private Grid gridHistorie;
        private DsHistorie dsHistorie;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colStav;
        private DataGridViewTextBoxColumn colUser;
        private DataGridViewTextBoxColumn colPozadavekId;
        private DataGridViewTextBoxColumn colResultID;
        private DataGridViewTextBoxColumn datumDataGridViewTextBoxColumn;
        private SeznamGridRecord RowData { get; set; }

        public DetailCtn()
        {
            InitializeComponent();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            this.ParentForm.AcceptButton = this.btnZavri;
            this.ParentForm.CancelButton = this.btnZavri;
        }

        internal void OnShown()
        {
        }

        public void LoadData(SeznamGridRecord rowData)
        {
            RowData = rowData;

            loadData1();
            loadData2(dsHistorie);
            loadData3();
            loadData4();
        }

        private void btnZavri_Click(object sender, System.EventArgs e)
        {
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ParentForm.Close();
        }

        /// <summary>
        /// Formátuje xml elementy
        /// </summary>
        /// <param name="xmlel">xml element</param>
        /// <returns>Upravený element s formátováním</returns>
        private string FormatXML(System.Xml.XmlElement xmlel)
        {
            string result = "";
            using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
            {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineHandling = System.Xml.NewLineHandling.Entitize;
                settings.OmitXmlDeclaration = false;
                settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(mStream, settings))
                {
                    writer.WriteStartElement(xmlel.Name);
                    xmlel.WriteContentTo(writer);
                    writer.WriteEndElement();
                    writer.Flush();
                    mStream.Flush();
                    mStream.Position = 0;
                }
                //Read the stream
                using (StreamReader streamReader = new StreamReader(mStream))
                {
                    result = streamReader.ReadToEnd();
                }
            }
            return result;
        }

        /// <summary>
        /// Načtení dat na detailu zprávy
        /// </summary>
        private void loadData1()
        {
            System.Windows.Controls.UserControl control;
            string xpath = string.Empty;

            switch (RowData.typPodani)
            {
                case CsszTypPodani.RDPN1:
                    control = new DetailPodaniView.RDPN1();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniRdpn1";
                    break;
                case CsszTypPodani.RDPN3:
                    control = new DetailPodaniView.RDPN3();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniRdpn3";
                    break;
                case CsszTypPodani.HOL:
                    control = new DetailPodaniView.HOL();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniHol";
                    break;
                case CsszTypPodani.PTDPN:
                    control = new DetailPodaniView.PTDPN();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniPtdpn";
                    break;
                case CsszTypPodani.ZOLUSU:
                    control = new DetailPodaniView.ZOLUSU();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniZolusu";
                    break;
                case CsszTypPodani.ZOLOSOU:
                    control = new DetailPodaniView.ZOLUSOU();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniZolusou";
                    break;
                case CsszTypPodani.ZPNPUS:
                    control = new DetailPodaniView.ZPNPUS();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniZpnpus";
                    break;
                case CsszTypPodani.ZUSPVY:
                    control = new DetailPodaniView.ZUSPVY();
                    xpath = "Envelope/Body/IkreDpnPripravPodaniZuspvy";
                    break;
                default:
                    control = null;
                    break;
            }
            if (control == null) return;

            try
            {
                JsonTool.SelectValue(RowData.detailJson, "xmlais", out string xml);

                var xmldoc = this.RemoveNamespace(Base64.Decode(xml));

                System.Windows.Data.XmlDataProvider dataProvider = (System.Windows.Data.XmlDataProvider)control.TryFindResource("DataPn");
                using (dataProvider.DeferRefresh())
                {
                    dataProvider.Document = xmldoc;
                    dataProvider.IsAsynchronous = false;
                    dataProvider.XPath = xpath;
                }

                this.elementHostUcho1.Child = control;
            }
            catch (System.Exception ex)
            {
                valvivex.eneschopenka.logger.Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
            }
            finally
            {
                //Nastavení uživatelského zoomu pro detail
                float scaling = (float)((valvivex.eNeschopenka.Tools.UI.Common.FormBase)this.FindForm()).CurrentScalingFactor / 100f;
                control.LayoutTransform = new System.Windows.Media.ScaleTransform(scaling, scaling);
            }
        }

        /// <summary>
        /// vyřazení namespace kvůli dekódování -> invalid xml
        /// </summary>
        /// <param name="xmlString">xml string který se bude zpracovávat</param>
        /// <returns>Upravený xml document</returns>
        private System.Xml.XmlDocument RemoveNamespace(string xmlString)
        {
            var xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.LoadXml(xmlString);
                var doc = xmlDoc.ToXDocument();
                doc.Root.RemoveAllNamespaces();
                xmlDoc = doc.ToXmlDocument();
            }
            catch (System.Exception ex)
            {
                valvivex.eneschopenka.logger.Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
            }
            return xmlDoc;
        }

        /// <summary>
        /// Načtení dat na stavech
        /// </summary>
        internal void loadData2(System.ComponentModel.BindingList<IHistorieGridRecord> lstRecord)
        {
            lstRecord.Clear();
            try
            {
                JToken[] historie = RowData.detailJson.SelectToken("historie").ToArray();
                for (int i = 0; i < historie.Count(); i++)
                {
                    var record = new GridRecords.HistorieGridRecord(historie[i]);
                    lstRecord.Add(record);
                }
            }
            catch (System.Exception ex)
            {
                valvivex.eneschopenka.logger.Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
                InformationMessageBox.ShowModal(this, "Nelze načíst informace o stavech.\nDetail: " + ex.Message, "Chyba");
            }
        }

        /// <summary>
        /// Načtení dat na odeslaném XML
        /// </summary>
        private void loadData3()
        {
            txtAisXml.Text = "";
            try
            {
                JsonTool.SelectValue(RowData.detailJson, "xmlais", out string xml);

                var xmldoc = this.RemoveNamespace(Base64.Decode(xml));

                txtAisXml.Text = FormatXML(xmldoc.DocumentElement);
            }
            catch (System.Exception ex)
            {
                valvivex.eneschopenka.logger.Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
                InformationMessageBox.ShowModal(this, "Nelze zobrazit informace o odeslaném xml.\nDetail: " + ex.Message, "Chyba");
            }
        }

        /// <summary>
        /// Načtení dat na Csszxml
        /// </summary>
        private void loadData4()
        {
            txtCsszXml.Text = "";
            try
            {
                JsonTool.SelectValue(RowData.detailJson, "xmlcssz", out string xml);

                // nebylo žádné xml csszxml - při uložení se poslal prázdný řetězec
                if (xml != "")
                {
                    var xmldoc = this.RemoveNamespace(Base64.Decode(xml));

                    txtCsszXml.Text = this.FormatXML(xmldoc.DocumentElement);
                }
            }
            catch (System.Exception ex)
            {
                valvivex.eneschopenka.logger.Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
                InformationMessageBox.ShowModal(this, "Nelze zobrazit informace o vráceném xml.\nDetail: " + ex.Message, "Chyba");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Metoda vyžadovaná pro Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.roundCornerPanelFill = new valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel();
            this.tabsDetails = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.elementHostUcho1 = new System.Windows.Forms.Integration.ElementHost();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.gridHistorie = new valvivex.eNeschopenka.UI.Components.Grid();
            this.dsHistorie = new DsHistorie();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtAisXml = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.txtCsszXml = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnZavri = new System.Windows.Forms.Button();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStav = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPozadavekId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colResultID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.roundCornerPanelFill.SuspendLayout();
            this.tabsDetails.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistorie)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundCornerPanelFill
            // 
            this.roundCornerPanelFill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.roundCornerPanelFill.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.roundCornerPanelFill.Controls.Add(this.tabsDetails);
            this.roundCornerPanelFill.Controls.Add(this.pnlButtons);
            this.roundCornerPanelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundCornerPanelFill.Location = new System.Drawing.Point(0, 0);
            this.roundCornerPanelFill.Name = "roundCornerPanelFill";
            this.roundCornerPanelFill.Padding = new System.Windows.Forms.Padding(5);
            this.roundCornerPanelFill.Size = new System.Drawing.Size(870, 552);
            this.roundCornerPanelFill.TabIndex = 7;
            // 
            // tabsDetails
            // 
            this.tabsDetails.Controls.Add(this.tabPage1);
            this.tabsDetails.Controls.Add(this.tabPage4);
            this.tabsDetails.Controls.Add(this.tabPage2);
            this.tabsDetails.Controls.Add(this.tabPage3);
            this.tabsDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabsDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tabsDetails.Location = new System.Drawing.Point(5, 5);
            this.tabsDetails.Name = "tabsDetails";
            this.tabsDetails.SelectedIndex = 0;
            this.tabsDetails.Size = new System.Drawing.Size(860, 507);
            this.tabsDetails.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.elementHostUcho1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(852, 479);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "  Detail podání  ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // elementHostUcho1
            // 
            this.elementHostUcho1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHostUcho1.Location = new System.Drawing.Point(0, 0);
            this.elementHostUcho1.Name = "elementHostUcho1";
            this.elementHostUcho1.Size = new System.Drawing.Size(852, 479);
            this.elementHostUcho1.TabIndex = 0;
            this.elementHostUcho1.Text = "elementHostUcho1";
            this.elementHostUcho1.Child = null;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.gridHistorie);
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(852, 479);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "  Historie podání  ";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // gridHistorie
            // 
            this.gridHistorie.AutoGenerateColumns = false;
            this.gridHistorie.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridHistorie.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDate,
            this.colStav,
            this.colUser,
            this.colPozadavekId,
            this.colResultID,
            this.datumDataGridViewTextBoxColumn});
            this.gridHistorie.DataSource = this.dsHistorie;
            this.gridHistorie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistorie.Location = new System.Drawing.Point(3, 3);
            this.gridHistorie.Name = "gridHistorie";
            this.gridHistorie.ReadOnly = true;
            this.gridHistorie.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridHistorie.Size = new System.Drawing.Size(846, 473);
            this.gridHistorie.TabIndex = 0;
            // 
            // dsHistorie
            // 
            this.dsHistorie.AllowEdit = true;
            this.dsHistorie.AllowNew = false;
            this.dsHistorie.AllowRemove = true;
            this.dsHistorie.RaiseListChangedEvents = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.txtAisXml);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(852, 479);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "  Odeslaná data v XML  ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtAisXml
            // 
            this.txtAisXml.BackColor = System.Drawing.Color.White;
            this.txtAisXml.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAisXml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAisXml.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtAisXml.Location = new System.Drawing.Point(3, 3);
            this.txtAisXml.Multiline = true;
            this.txtAisXml.Name = "txtAisXml";
            this.txtAisXml.ReadOnly = true;
            this.txtAisXml.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAisXml.Size = new System.Drawing.Size(846, 473);
            this.txtAisXml.TabIndex = 2;
            this.txtAisXml.WordWrap = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.txtCsszXml);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(852, 479);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "  Přijatá data v XML";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // txtCsszXml
            // 
            this.txtCsszXml.BackColor = System.Drawing.Color.White;
            this.txtCsszXml.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCsszXml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCsszXml.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtCsszXml.Location = new System.Drawing.Point(3, 3);
            this.txtCsszXml.Multiline = true;
            this.txtCsszXml.Name = "txtCsszXml";
            this.txtCsszXml.ReadOnly = true;
            this.txtCsszXml.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCsszXml.Size = new System.Drawing.Size(846, 473);
            this.txtCsszXml.TabIndex = 2;
            this.txtCsszXml.WordWrap = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnZavri);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(5, 512);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(860, 35);
            this.pnlButtons.TabIndex = 5;
            // 
            // btnZavri
            // 
            this.btnZavri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZavri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnZavri.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZavri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnZavri.Location = new System.Drawing.Point(759, 6);
            this.btnZavri.Margin = new System.Windows.Forms.Padding(2);
            this.btnZavri.Name = "btnZavri";
            this.btnZavri.Size = new System.Drawing.Size(96, 24);
            this.btnZavri.TabIndex = 0;
            this.btnZavri.Text = "&Zavři";
            this.btnZavri.UseVisualStyleBackColor = true;
            this.btnZavri.Click += new System.EventHandler(this.btnZavri_Click);
            // 
            // colDate
            // 
            this.colDate.DataPropertyName = "Datum";
            this.colDate.HeaderText = "Datum a čas";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.ToolTipText = "Datum a čas odeslání podání";
            this.colDate.Width = 130;
            // 
            // colStav
            // 
            this.colStav.DataPropertyName = "Stav";
            this.colStav.HeaderText = "Stav";
            this.colStav.Name = "colStav";
            this.colStav.ReadOnly = true;
            this.colStav.ToolTipText = "Stav odeslání";
            this.colStav.Width = 120;
            // 
            // colUser
            // 
            this.colUser.DataPropertyName = "IdUzivatele";
            this.colUser.HeaderText = "Uživatel";
            this.colUser.Name = "colUser";
            this.colUser.ReadOnly = true;
            this.colUser.Width = 80;
            // 
            // colPozadavekId
            // 
            this.colPozadavekId.DataPropertyName = "PozadavekId";
            this.colPozadavekId.HeaderText = "Požadavek ID";
            this.colPozadavekId.Name = "colPozadavekId";
            this.colPozadavekId.ReadOnly = true;
            this.colPozadavekId.Width = 200;
            // 
            // colResultID
            // 
            this.colResultID.DataPropertyName = "OdpovedId";
            this.colResultID.HeaderText = "Odpověď ID";
            this.colResultID.Name = "colResultID";
            this.colResultID.ReadOnly = true;
            this.colResultID.Width = 200;
            // 
            // datumDataGridViewTextBoxColumn
            // 
            this.datumDataGridViewTextBoxColumn.DataPropertyName = "Datum";
            this.datumDataGridViewTextBoxColumn.HeaderText = "Datum";
            this.datumDataGridViewTextBoxColumn.Name = "datumDataGridViewTextBoxColumn";
            this.datumDataGridViewTextBoxColumn.ReadOnly = true;
            this.datumDataGridViewTextBoxColumn.Width = 130;
            // 
            // DetailCtn
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.roundCornerPanelFill);
            
            this.Name = "DetailCtn";
            this.Size = new System.Drawing.Size(870, 552);
            this.roundCornerPanelFill.ResumeLayout(false);
            this.tabsDetails.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistorie)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
