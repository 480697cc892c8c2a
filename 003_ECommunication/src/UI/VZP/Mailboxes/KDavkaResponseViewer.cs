/*
 * Displays one batch-submission response in read-only fields and lets the user open or save the
 * document attached to it. Assigning Response fills the fields through RefreshControls, which maps
 * the request status to a localized message and shows a link only when a document is present.
 * Clicking the link decodes a document whose name begins with "kdavka." as text, parses it and
 * shows it in KDavkaViewerFrm. Any other document, or one that fails to parse, is handed to the
 * program associated with its name. Settings is optional and only serves to remember, per
 * insurance code, the code page used for decoding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.IOTools;
using System.Text;
using ECommunication.HIFileObjects;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.Mailboxes
{
  /// <summary>
  /// Viewer of a <see cref="ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved">VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved</see>.
  /// </summary>
  internal class KDavkaResponseViewer : UserControl
  {
    /// <summary>
    /// Backing field for Response. The link and save handlers read it at click time, so they act on
    /// the most recently assigned response.
    /// </summary>
    private ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved _response;

    private IContainer components = null;
    private Label lblStav;
    private TextBox txtStav;
    private Label lblKorelace;
    private TextBox txtKorelace;
    private Label lblText;
    private TextBox txtText;
    private Label lblDokument;
    private LinkLabel lnkDokument;
    private Panel panel1;
    private ToolTip toolTip1;
    private Button btSave;
    private SaveFileDialog saveFileDialog1;

    /// <summary>
    /// Creates an instance of the <see cref="KDavkaResponseViewer"/>.
    /// </summary>
    public KDavkaResponseViewer()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Gets or sets the <see cref="ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved">VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved</see> to view.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved Response
    {
      get { return _response; }
      set
      {
        _response = value;
        // Refreshes on every assignment, including null, which clears the fields and hides the
        // link.
        RefreshControls();
      }
    }

    /// <summary>
    /// Gets or sets portal application settings.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PortalSettings Settings { get; set; }

    private void RefreshControls()
    {
      if (Response == null)
      {
        txtStav.Text = string.Empty;
        txtKorelace.Text = string.Empty;
        txtText.Text = string.Empty;
        lnkDokument.Visible = false;
      }
      else
      {
        // Known statuses become localized messages; for example, ItemM4 shows the
        // duplicate-request text.
        switch (Response.stavVyrizeniPozadavku)
        {
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.Item0:
            txtStav.Text = Properties.Resources.DATA_NOT_FOUND;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.Item1:
            txtStav.Text = Properties.Resources.REQUEST_WAS_ACCEPTED_SUCCESSFULY;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.Item2:
            txtStav.Text = Properties.Resources.REQUEST_SUCCESSFULY_RECEIVED_PROCESSING_WILL_CONTINUE_EXPECT_FURTHER_RESPONSE;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.Item9:
            txtStav.Text = Properties.Resources.MORE_RECORDS_FOUND;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM1:
            txtStav.Text = Properties.Resources.INVALID_SERVICE_INPUT_PARAMETERS;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM2:
            txtStav.Text = Properties.Resources.FILE_CONTAINED_BAD_DATA;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM3:
            txtStav.Text = Properties.Resources.ROLE_HAS_NO_PERMISSION_TO_SEND_DATA;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM4:
            txtStav.Text = Properties.Resources.DUPLICATE_REQUEST_IDENTIFIED;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM8:
            txtStav.Text = Properties.Resources.NON_DOWNLOADED_MESSAGES_LIMIT_EXCEEDED;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM9:
            txtStav.Text = Properties.Resources.SERVICE_RECEIVED_REQUEST_THAT_WILL_BE_PROCESSED_LATER;
            break;
          case ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.StavVyrizeniPozadavkuTyp.ItemM10:
            txtStav.Text = Properties.Resources.MESSAGE_IS_INTENDED_FOR_ANOTHER_ENVIRONMENT;
            break;
          default:
            // Statuses without a message are shown as their underlying integer, so unexpected
            // values stay visible.
            txtStav.Text = ((int)Response.stavVyrizeniPozadavku).ToString();
            break;
        }
        txtKorelace.Text = Response.korelaceZpravy;
        txtText.Text = Response.textOdpovedi;
        // Without a document the link is hidden, so the click handler is only reachable when
        // dokument is set.
        if (Response.dokument != null)
        {
          lnkDokument.Text = Response.dokument.nazev;
          lnkDokument.Tag = Response.dokument;
          lnkDokument.Visible = true;
        }
        else
          lnkDokument.Visible = false;
      }
    }

    private void Dokument_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        var dok = Response.dokument;
        // Only a non-empty document whose name begins with "kdavka." (case-insensitive) is parsed.
        // Everything else, including empty content, goes to the associated program.
        if (!string.IsNullOrEmpty(dok.nazev) && dok.nazev.StartsWith("kdavka.", StringComparison.InvariantCultureIgnoreCase) && dok.obsah != null && dok.obsah.Length > 0)
        {
          KDavka davka = null;
          // Decoding starts with code page 852, which the stored setting below may replace.
          int codePage = 852;
          PortalVzpSpecificSettings portalVzpSpecificSettings = null;
          try
          {
            davka = TryParseKDavka(dok.obsah, codePage);
            if (Settings != null)
            {
              // The settings are looked up with the insurance code parsed from the batch, or with
              // the fixed code "111" when the batch has none.
              portalVzpSpecificSettings = Settings.PortalVzpSettings.GetOrCreateSpecificPortalSettings(!string.IsNullOrEmpty(davka.HealthInsuranceCode) ? davka.HealthInsuranceCode : "111");
              // Re-parses only when the stored code page is positive and differs from the current
              // one. A stored 0 or 852 keeps the first result; any other stored value decodes the
              // bytes again with that code page.
              if (portalVzpSpecificSettings != null && portalVzpSpecificSettings.KDavka21ResponseCodePage > 0 && portalVzpSpecificSettings.KDavka21ResponseCodePage != codePage)
              {
                // znova s nastavenim
                codePage = portalVzpSpecificSettings.KDavka21ResponseCodePage;
                davka = TryParseKDavka(dok.obsah, codePage);
              }
            }
          }
          catch (Exception)
          {
            // A parse failure under either code page, or a failure while reading settings, opens
            // the raw bytes externally instead of the viewer.
            ShellHelper.OpenDocumentWithAssociatedProgram(dok.nazev, dok.mime, dok.obsah);
            return;
          }
          using (KDavkaViewerFrm frm = new KDavkaViewerFrm())
          {
            frm.SetDavka(davka, codePage);
            frm.ShowDialog(this);
            // Stores the code page the viewer reports when it closes, so the next opening for the
            // same insurance code decodes with it. Without Settings nothing is remembered.
            if (portalVzpSpecificSettings != null)
              portalVzpSpecificSettings.KDavka21ResponseCodePage = frm.CodePage;
          }
        }
        else
          ShellHelper.OpenDocumentWithAssociatedProgram(dok.nazev, dok.mime, dok.obsah);
      }
      catch (Exception ex)
      {
        // Errors from the viewer or from the external fallback are reported here instead of
        // reaching the event loop.
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
      }
      finally
      {
        // Restores the cursor on every path, including the early return after the fallback.
        Cursor.Current = Cursors.Default;
      }
    }

    private KDavka TryParseKDavka(byte[] data, int codePage)
    {
      // Decoding and parse errors both surface as exceptions, which the caller treats as "not a
      // readable batch".
      string str = Encoding.GetEncoding(codePage).GetString(data);
      KDavka davka = new KDavka();
      davka.Parse(str);
      return davka;
    }

    private void btSave_Click(object sender, EventArgs e)
    {
      try
      {
        // Works with no response assigned; the warning below is then shown.
        var dok = Response != null ? Response.dokument : null;
        // Unlike the link, zero-length content is still offered for saving and produces an empty
        // file.
        if (dok != null && dok.obsah != null)
        {
          saveFileDialog1.FileName = dok.nazev;
          // Writes only on OK. FileMode.Create replaces an existing file of the chosen name.
          if (DialogResult.OK == saveFileDialog1.ShowDialog(this))
            IOTools.IOTools.WriteFile(dok.obsah, saveFileDialog1.FileName, FileMode.Create);
        }
        else
          MessageBox.Show(this, Properties.Resources.FILE_DOESNOT_EXIST_OR_IS_EMPTY, Properties.Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch (Exception ex)
      {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns toolTip1, so disposing it releases the tooltip too.
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblStav = new System.Windows.Forms.Label();
      this.txtStav = new System.Windows.Forms.TextBox();
      this.lblKorelace = new System.Windows.Forms.Label();
      this.txtKorelace = new System.Windows.Forms.TextBox();
      this.lblText = new System.Windows.Forms.Label();
      this.txtText = new System.Windows.Forms.TextBox();
      this.lblDokument = new System.Windows.Forms.Label();
      this.lnkDokument = new System.Windows.Forms.LinkLabel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btSave = new System.Windows.Forms.Button();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblStav
      // 
      this.lblStav.AutoSize = true;
      this.lblStav.Location = new System.Drawing.Point(3, 8);
      this.lblStav.Name = "lblStav";
      this.lblStav.Size = new System.Drawing.Size(131, 13);
      this.lblStav.TabIndex = 0;
      this.lblStav.Text = "Stav vyřízení požadavku:";
      // 
      // txtStav
      // 
      this.txtStav.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.txtStav.BackColor = System.Drawing.SystemColors.Window;
      this.txtStav.Location = new System.Drawing.Point(140, 8);
      this.txtStav.Name = "txtStav";
      this.txtStav.ReadOnly = true;
      this.txtStav.Size = new System.Drawing.Size(109, 20);
      this.txtStav.TabIndex = 1;
      // 
      // lblKorelace
      // 
      this.lblKorelace.AutoSize = true;
      this.lblKorelace.Location = new System.Drawing.Point(3, 30);
      this.lblKorelace.Name = "lblKorelace";
      this.lblKorelace.Size = new System.Drawing.Size(86, 13);
      this.lblKorelace.TabIndex = 2;
      this.lblKorelace.Text = "Korelace zprávy:";
      // 
      // txtKorelace
      // 
      this.txtKorelace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.txtKorelace.BackColor = System.Drawing.SystemColors.Window;
      this.txtKorelace.Location = new System.Drawing.Point(140, 30);
      this.txtKorelace.Name = "txtKorelace";
      this.txtKorelace.ReadOnly = true;
      this.txtKorelace.Size = new System.Drawing.Size(109, 20);
      this.txtKorelace.TabIndex = 3;
      // 
      // lblText
      // 
      this.lblText.AutoSize = true;
      this.lblText.Location = new System.Drawing.Point(3, 52);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(78, 13);
      this.lblText.TabIndex = 4;
      this.lblText.Text = "Text odpovědi:";
      // 
      // txtText
      // 
      this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.txtText.BackColor = System.Drawing.SystemColors.Window;
      this.txtText.Location = new System.Drawing.Point(140, 52);
      this.txtText.Multiline = true;
      this.txtText.Name = "txtText";
      this.txtText.ReadOnly = true;
      this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtText.Size = new System.Drawing.Size(109, 29);
      this.txtText.TabIndex = 5;
      // 
      // lblDokument
      // 
      this.lblDokument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblDokument.AutoSize = true;
      this.lblDokument.Location = new System.Drawing.Point(3, 83);
      this.lblDokument.Name = "lblDokument";
      this.lblDokument.Size = new System.Drawing.Size(59, 13);
      this.lblDokument.TabIndex = 6;
      this.lblDokument.Text = "Dokument:";
      // 
      // lnkDokument
      // 
      this.lnkDokument.AutoSize = true;
      this.lnkDokument.Dock = System.Windows.Forms.DockStyle.Left;
      this.lnkDokument.Location = new System.Drawing.Point(0, 0);
      this.lnkDokument.Name = "lnkDokument";
      this.lnkDokument.Size = new System.Drawing.Size(63, 13);
      this.lnkDokument.TabIndex = 7;
      this.lnkDokument.TabStop = true;
      this.lnkDokument.Text = "Placeholder";
      this.lnkDokument.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Dokument_LinkClicked);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.AutoSize = true;
      this.panel1.Controls.Add(this.btSave);
      this.panel1.Controls.Add(this.lnkDokument);
      this.panel1.Location = new System.Drawing.Point(140, 83);
      this.panel1.Margin = new System.Windows.Forms.Padding(2);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(110, 28);
      this.panel1.TabIndex = 8;
      // 
      // btSave
      // 
      this.btSave.BackColor = System.Drawing.SystemColors.Control;
      this.btSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btSave.Dock = System.Windows.Forms.DockStyle.Right;
      this.btSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      this.btSave.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
      this.btSave.Image = Properties.Resources.FilterSave;
      this.btSave.Location = new System.Drawing.Point(81, 0);
      this.btSave.Name = "btSave";
      this.btSave.Size = new System.Drawing.Size(29, 28);
      this.btSave.TabIndex = 9;
      this.toolTip1.SetToolTip(this.btSave, "Uložení přílohy do souboru");
      this.btSave.UseVisualStyleBackColor = false;
      this.btSave.Click += new System.EventHandler(this.btSave_Click);
      // 
      // toolTip1
      // 
      this.toolTip1.ShowAlways = true;
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.Title = "Uložení přílohy do souboru";
      // 
      // KDavkaResponseViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.lblDokument);
      this.Controls.Add(this.txtText);
      this.Controls.Add(this.lblText);
      this.Controls.Add(this.txtKorelace);
      this.Controls.Add(this.lblKorelace);
      this.Controls.Add(this.txtStav);
      this.Controls.Add(this.lblStav);
      this.Name = "KDavkaResponseViewer";
      this.Size = new System.Drawing.Size(265, 113);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
