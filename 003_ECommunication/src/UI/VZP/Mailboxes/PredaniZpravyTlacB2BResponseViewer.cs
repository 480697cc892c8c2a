/*
 * Shows one PredaniZpravyTlacB2B response as read-only fields: the reply status, the validity
 * dates, the message ID, the message text and a link to an attached document. Assigning Response
 * stores the object and at once copies its fields into the text boxes. Assigning null clears them
 * instead. Clicking the document link hands the attached document's name, MIME type and content to
 * the shell helper to open. Any failure is shown in an error dialog.
 */
using ECommunication.VZP;
using ECommunication.VZP.XSD.PredaniZpravyTlacB2B;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.VZP.Mailboxes
{
  /// <summary>Zobrazovač dat odpovědí služby PredaniZpravyTlacB2B.</summary>
  internal class PredaniZpravyTlacB2BResponseViewer : UserControl
  {
    /// <summary>Data instance dodávaná zvenčí.</summary>
    private PredaniZpravyTlacB2BOdpoved _response;
    /// <summary>Container.</summary>
    private IContainer components;
    /// <summary>UI label.</summary>
    private Label lblStavVyrizeniOdpovedi;
    /// <summary>UI text box.</summary>
    private TextBox txtStavVyrizeniOdpovedi;
    /// <summary>UI label.</summary>
    private Label lblPlatnostOd;
    /// <summary>UI text box.</summary>
    private TextBox txtPlatnostOd;
    /// <summary>UI label.</summary>
    private Label lblTextZpravy;
    /// <summary>UI text box.</summary>
    private TextBox txtTextZpravy;
    /// <summary>UI label.</summary>
    private Label lblDokument;
    /// <summary>Link pro otevření dokumentu.</summary>
    private LinkLabel lnkDokument;
    /// <summary>UI text box.</summary>
    private TextBox txtPlatnostDo;
    /// <summary>UI label.</summary>
    private Label lblPlatnostDo;
    /// <summary>UI text box.</summary>
    private TextBox txtIdZpravy;
    /// <summary>UI label.</summary>
    private Label lblIdZpravy;
    
    /// <summary>Konstruktor.</summary>
    public PredaniZpravyTlacB2BResponseViewer()
    {
      // Creates the child controls and wires the link's click handler; this must run before
      // Response is assigned, because RefreshControls writes to these controls.
      this.InitializeComponent();
    }

    #region .  Public properties  .

    /// <summary>Data k zobrazení.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PredaniZpravyTlacB2BOdpoved Response
    {
      get { return this._response; }
      set
      {
        this._response = value;
        // Refreshes on every assignment, so assigning the same instance again re-reads fields that
        // changed on it.
        this.RefreshControls();
      }
    }

    #endregion

    #region .  Methods  .

    /// <summary>Refresh user controls.</summary>
    private void RefreshControls()
    {
      // With no response, every field is blanked and the link hidden, so the click handler, which
      // reads Response.dokument, cannot run.
      if (this.Response == null)
      {
        this.txtStavVyrizeniOdpovedi.Text = string.Empty;

        this.txtPlatnostOd.Text = string.Empty;
        this.txtPlatnostDo.Text = string.Empty;
        this.txtIdZpravy.Text = string.Empty;
        this.txtTextZpravy.Text = string.Empty;

        this.lnkDokument.Visible = false;
      }
      else
      {
        this.txtStavVyrizeniOdpovedi.Text = this.Response.stavVyrizeniOdpovedi.ToString();

        // Dates are formatted only when their Specified flag is true; otherwise the box stays
        // empty, so an absent date never shows the default DateTime value.
        this.txtPlatnostOd.Text = this.Response.platnostOdSpecified ? UIHelper.FormatDate(this.Response.platnostOd) : string.Empty;
        this.txtPlatnostDo.Text = this.Response.platnostDoSpecified ? UIHelper.FormatDate(this.Response.platnostDo) : string.Empty;
        this.txtIdZpravy.Text = this.Response.idZpravy;
        this.txtTextZpravy.Text = this.Response.textZpravy;

        // The link stays visible only while a document exists, which is what lets the click
        // handler read it without its own check.
        if (this.Response.dokument == null)
        {
          this.lnkDokument.Visible = false;
        }
        else
        {
          this.lnkDokument.Text = this.Response.dokument.nazev;
          this.lnkDokument.Tag = this.Response.dokument;
          this.lnkDokument.Visible = true;
        }
      }
    }

    #endregion

    #region .  Events  .

    /// <summary>User clicked to document link.</summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">EventArgs.</param>
    private void Dokument_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Any exception from opening the document is caught and reported in a dialog, so the cursor
      // reset after the try block always runs.
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        dokumentTyp doc = this.Response.dokument;
        ShellHelper.OpenDocumentWithAssociatedProgram(doc.nazev, doc.mime, doc.obsah);
      }
      catch (Exception ex)
      {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
      }
      Cursor.Current = Cursors.Default;
    }

    #endregion

    /// <summary>Clean up any resources being used.</summary>
    /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Owned components are released only on an explicit dispose; base.Dispose runs in both
      // cases.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region .  Windows Form Designer generated code  .

    /// <summary>Required method for Designer support - do not modify
    /// the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {
      this.lblStavVyrizeniOdpovedi = new Label();
      this.txtStavVyrizeniOdpovedi = new TextBox();
      this.lblPlatnostOd = new Label();
      this.txtPlatnostOd = new TextBox();
      this.lblTextZpravy = new Label();
      this.txtTextZpravy = new TextBox();
      this.lblDokument = new Label();
      this.lnkDokument = new LinkLabel();
      this.txtPlatnostDo = new TextBox();
      this.lblPlatnostDo = new Label();
      this.txtIdZpravy = new TextBox();
      this.lblIdZpravy = new Label();
      this.SuspendLayout();
      // 
      // lblStavVyrizeniOdpovedi
      // 
      this.lblStavVyrizeniOdpovedi.AutoSize = true;
      this.lblStavVyrizeniOdpovedi.Location = new Point(3, 11);
      this.lblStavVyrizeniOdpovedi.Name = "lblStavVyrizeniOdpovedi";
      this.lblStavVyrizeniOdpovedi.Size = new Size(122, 13);
      this.lblStavVyrizeniOdpovedi.TabIndex = 0;
      this.lblStavVyrizeniOdpovedi.Text = "Stav vyřízení odpovědi:";
      // 
      // txtStavVyrizeniOdpovedi
      // 
      this.txtStavVyrizeniOdpovedi.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                  | AnchorStyles.Right)));
      this.txtStavVyrizeniOdpovedi.BackColor = SystemColors.Window;
      this.txtStavVyrizeniOdpovedi.Location = new Point(140, 8);
      this.txtStavVyrizeniOdpovedi.Name = "txtStavVyrizeniOdpovedi";
      this.txtStavVyrizeniOdpovedi.ReadOnly = true;
      this.txtStavVyrizeniOdpovedi.Size = new Size(84, 20);
      this.txtStavVyrizeniOdpovedi.TabIndex = 1;
      // 
      // lblPlatnostOd
      // 
      this.lblPlatnostOd.AutoSize = true;
      this.lblPlatnostOd.Location = new Point(3, 37);
      this.lblPlatnostOd.Name = "lblPlatnostOd";
      this.lblPlatnostOd.Size = new Size(63, 13);
      this.lblPlatnostOd.TabIndex = 2;
      this.lblPlatnostOd.Text = "Platnost od:";
      // 
      // txtPlatnostOd
      // 
      this.txtPlatnostOd.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                  | AnchorStyles.Right)));
      this.txtPlatnostOd.BackColor = SystemColors.Window;
      this.txtPlatnostOd.Location = new Point(140, 34);
      this.txtPlatnostOd.Name = "txtPlatnostOd";
      this.txtPlatnostOd.ReadOnly = true;
      this.txtPlatnostOd.Size = new Size(84, 20);
      this.txtPlatnostOd.TabIndex = 3;
      // 
      // lblTextZpravy
      // 
      this.lblTextZpravy.AutoSize = true;
      this.lblTextZpravy.Location = new Point(3, 119);
      this.lblTextZpravy.Name = "lblTextZpravy";
      this.lblTextZpravy.Size = new Size(65, 13);
      this.lblTextZpravy.TabIndex = 8;
      this.lblTextZpravy.Text = "Text zprávy:";
      // 
      // txtTextZpravy
      // 
      this.txtTextZpravy.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                  | AnchorStyles.Left) 
                  | AnchorStyles.Right)));
      this.txtTextZpravy.BackColor = SystemColors.Window;
      this.txtTextZpravy.Location = new Point(140, 116);
      this.txtTextZpravy.Multiline = true;
      this.txtTextZpravy.Name = "txtTextZpravy";
      this.txtTextZpravy.ReadOnly = true;
      this.txtTextZpravy.Size = new Size(84, 20);
      this.txtTextZpravy.TabIndex = 9;
      // 
      // lblDokument
      // 
      this.lblDokument.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.lblDokument.AutoSize = true;
      this.lblDokument.Location = new Point(3, 148);
      this.lblDokument.Name = "lblDokument";
      this.lblDokument.Size = new Size(59, 13);
      this.lblDokument.TabIndex = 10;
      this.lblDokument.Text = "Dokument:";
      // 
      // lnkDokument
      // 
      this.lnkDokument.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.lnkDokument.AutoSize = true;
      this.lnkDokument.Location = new Point(137, 148);
      this.lnkDokument.Name = "lnkDokument";
      this.lnkDokument.Size = new Size(63, 13);
      this.lnkDokument.TabIndex = 11;
      this.lnkDokument.TabStop = true;
      this.lnkDokument.Text = "Placeholder";
      this.lnkDokument.LinkClicked += new LinkLabelLinkClickedEventHandler(this.Dokument_LinkClicked);
      // 
      // txtPlatnostDo
      // 
      this.txtPlatnostDo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                  | AnchorStyles.Right)));
      this.txtPlatnostDo.BackColor = SystemColors.Window;
      this.txtPlatnostDo.Location = new Point(140, 60);
      this.txtPlatnostDo.Name = "txtPlatnostDo";
      this.txtPlatnostDo.ReadOnly = true;
      this.txtPlatnostDo.Size = new Size(84, 20);
      this.txtPlatnostDo.TabIndex = 5;
      // 
      // lblPlatnostDo
      // 
      this.lblPlatnostDo.AutoSize = true;
      this.lblPlatnostDo.Location = new Point(3, 63);
      this.lblPlatnostDo.Name = "lblPlatnostDo";
      this.lblPlatnostDo.Size = new Size(63, 13);
      this.lblPlatnostDo.TabIndex = 4;
      this.lblPlatnostDo.Text = "Platnost do:";
      // 
      // txtIdZpravy
      // 
      this.txtIdZpravy.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                  | AnchorStyles.Right)));
      this.txtIdZpravy.BackColor = SystemColors.Window;
      this.txtIdZpravy.Location = new Point(140, 86);
      this.txtIdZpravy.Name = "txtIdZpravy";
      this.txtIdZpravy.ReadOnly = true;
      this.txtIdZpravy.Size = new Size(84, 20);
      this.txtIdZpravy.TabIndex = 7;
      // 
      // lblIdZpravy
      // 
      this.lblIdZpravy.AutoSize = true;
      this.lblIdZpravy.Location = new Point(3, 89);
      this.lblIdZpravy.Name = "lblIdZpravy";
      this.lblIdZpravy.Size = new Size(55, 13);
      this.lblIdZpravy.TabIndex = 6;
      this.lblIdZpravy.Text = "ID zprávy:";
      // 
      // PredaniZpravyTlacB2BResponseViewer
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.Controls.Add(this.txtIdZpravy);
      this.Controls.Add(this.lblIdZpravy);
      this.Controls.Add(this.txtPlatnostDo);
      this.Controls.Add(this.lblPlatnostDo);
      this.Controls.Add(this.lnkDokument);
      this.Controls.Add(this.lblDokument);
      this.Controls.Add(this.txtTextZpravy);
      this.Controls.Add(this.lblTextZpravy);
      this.Controls.Add(this.txtPlatnostOd);
      this.Controls.Add(this.lblPlatnostOd);
      this.Controls.Add(this.txtStavVyrizeniOdpovedi);
      this.Controls.Add(this.lblStavVyrizeniOdpovedi);
      this.MinimumSize = new Size(240, 175);
      this.Name = "PredaniZpravyTlacB2BResponseViewer";
      this.Size = new Size(240, 175);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
