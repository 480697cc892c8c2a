/*
 * Shows the results of sending a document to VZP, one result viewer per part: the K batch, the F
 * batch and each attachment. Assigning Response hands each part's server result and error message
 * to its viewer, rebuilds the attachment viewers and shows the info label if either batch
 * succeeded. Once loading has finished, AfterLoad hides the batch panels that have no response and
 * reapplies the button settings. Print fills a resource template with the batch viewers' HTML and
 * prints it through the hidden browser control, while Finish only raises OnNext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.UI.BookOfSubmissions;
using ECommunication.UI.Html;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
  /// <summary>
  /// Okenko obsahujuce vysledky odoslania dokumentov na VZP
  /// </summary>
  internal partial class WizzardResponseControl : WizzardBaseContentControl
  {
    /// <summary>
    /// AfterLoad and Print call members on this value directly, so it is expected to be assigned
    /// before the control loads or the user prints.
    /// </summary>
    private PortalVZPResponse _response;
    /// <summary>
    /// The requested visibility is kept in fields because a control's Visible getter returns false
    /// while its parent is hidden, and AfterLoad reapplies these values.
    /// </summary>
    private bool _buttonsVisible = true;
    private bool _finishButtonVisible = true;

    /// <summary>
    /// konstruktor okienka
    /// </summary>
    public WizzardResponseControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Urcuje ci sa maju zobrazovat tlacidla tlacidlo(tlac a dokoncit)
    /// </summary>
    [DefaultValue(true)]
    [RefreshProperties(RefreshProperties.All)]
    public bool ButtonsVisible
    {
      get { return _buttonsVisible; }
      set
      {
        _buttonsVisible = value;
        this.pnlButtons.Visible = value;
        // Passing the affected control and property makes the docked layout recalculate, so
        // pnlScroll fills the space freed by the hidden button bar.
        this.PerformLayout(this.pnlButtons, "Visible");
      }
    }

    /// <summary>
    /// Urcuje ci sa macho skryt prave tlacitko dokoncit
    /// </summary>
    [DefaultValue(true)]
    [RefreshProperties(RefreshProperties.All)]
    public bool FinishButtonVisible
    {
      get { return _finishButtonVisible; }
      set
      {
        _finishButtonVisible = value;
        this.pnlDokoncitButton.Visible = value;
        this.PerformLayout(this.pnlDokoncitButton, "Visible");
      }
    }

    /// <summary>
    /// Nastavuje a vykresli textovu informaciu pre vsetky casti dokumentu (KDavka + FDavka + Prilohy)
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PortalVZPResponse Response
    {
      get { return _response; }
      set
      {
        _response = value;

        // A null response clears both batch viewers and hides the info label, but the attachment
        // panel keeps whatever it showed before.
        if (value == null)
        {
          responseViewerKDavka.SetServerSendingResult(null, null);
          responseViewerFDavka.SetServerSendingResult(null, null);
          lblInfo.Visible = false;
          return;
        }

        var kDavka = value.GetKDavkaPart();
        // If the response has no K batch part, the viewer keeps its earlier result and caption.
        if (kDavka != null)
        {
          responseViewerKDavka.SetServerSendingResult(kDavka.Response, kDavka.ErrorMessage);
          // The caption uses the part's attachment name, or the literal "KDAVKA" when the name is
          // null or empty.
          responseViewerKDavka.CaptionText = string.Format(Properties.Resources.KDAVKA_SENDING_RESULT_0,
            !string.IsNullOrEmpty(kDavka.AttachmentName) ? kDavka.AttachmentName : "KDAVKA");
        }

        var fDavka = value.GetFDavkaPart();
        if (fDavka != null)
        {
          responseViewerFDavka.SetServerSendingResult(fDavka.Response, fDavka.ErrorMessage);
          responseViewerFDavka.CaptionText = string.Format(Properties.Resources.FDAVKA_SENDING_RESULT_0,
            !string.IsNullOrEmpty(fDavka.AttachmentName) ? fDavka.AttachmentName : "FDAVKA");
        }

        var attachments = value.GetSendingAttachments();
        UpdateAttachmentsUI(attachments);

        // This reads the results back from the viewers, so a viewer not updated in this call still
        // counts with its earlier result.
        this.lblInfo.Visible =
          (responseViewerKDavka.Response != null && responseViewerKDavka.Response.Success) ||
          (responseViewerFDavka.Response != null && responseViewerFDavka.Response.Success);
      }
    }

    private void UpdateAttachmentsUI(List<PortalVZPResponse.PortalVZPResponsePart> attachments)
    {
      try
      {
        pnlPrilohy.SuspendLayout();
        // The panel is emptied first, so viewers from an earlier assignment do not pile up.
        pnlPrilohy.Controls.Clear();
        
        // The counter starts at 1, so three attachments give viewers named
        // responseViewerAttachment1 to responseViewerAttachment3, with tab indexes 1 to 3.
        int i = 0;
        // The list is dereferenced directly, so a null list throws here, after the panel was
        // cleared; the finally block still resumes layout.
        attachments.ForEach(A =>
                              {
                                i++;
                                var env = new OdesliZpravuResponseViewer
                                            {
                                              AutoSize = true,
                                              BackColor = Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255))))),
                                              CaptionText = string.Format(Properties.Resources.ATTACHMENT_SENDING_RESULT_0_1, A.PartType, A.AttachmentName),
                                              Dock = DockStyle.Top,
                                              Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238))),
                                              ForeColor = SystemColors.ControlText,
                                              Margin = new Padding(2, 2, 2, 2),
                                              MinimumSize = new Size(462, 117),
                                              Name = "responseViewerAttachment" + i.ToString(),
                                              Padding = new Padding(2, 2, 2, 2),
                                              Size = new Size(656, 142),
                                              TabIndex = i
                                            };
                                env.SetServerSendingResult(A.Response, A.ErrorMessage);
                                pnlPrilohy.Controls.Add(env);
                                // Top-docked controls stack by z-order, so bringing each new
                                // viewer to the front places it below the ones added before it,
                                // keeping list order from top to bottom.
                                env.BringToFront();
                              });

        // An empty list hides the panel, and AutoSize makes its height follow the stacked viewers
        // instead of the designer height.
        pnlPrilohy.Visible = (attachments.Count > 0);
        pnlPrilohy.AutoSize = true;
      }
      finally
      {
        pnlPrilohy.ResumeLayout(true);
      }
    }

    private void btnEnd_Click(object sender, EventArgs e)
    {
      this.OnNext(EventArgs.Empty);
    }

    /// <summary>
    /// tlac obsahujuci vsetky potrebne informacie k odeslaným dávkam na VZP
    /// </summary>
    private void btPrint_Click(object sender, EventArgs e)
    {
      // The cursor is reset after the catch, so an error shown by ShowError does not leave the
      // wait cursor in place.
      Cursor.Current = Cursors.WaitCursor;

      try
      {
        Print();
      }
      catch (Exception E)
      {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, E);
      }

      Cursor.Current = Cursors.Default;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // BeginInvoke posts AfterLoad to the message queue, so it runs after load handling has
      // finished; in the designer there is no Response, so the call is skipped.
      if (!UIHelper.IsDesignMode(this))
      {
        // Queue the code to run after the UI has finished loading
        this.BeginInvoke(new MethodInvoker(AfterLoad));
      }
    }

    /// <summary>
    /// Toto je zavolane az po nacitani UI - FORM LOAD
    /// </summary>
    private void AfterLoad()
    {
      // Batches without any response lose both their viewer and their panel, and the top-docked
      // controls below move up.
      SetVisibleToKDavka(this.Response.KDavkaHasAnyRespons());
      SetVisibleToFDavka(this.Response.FDavkaHasAnyRespons());
      
      this.pnlButtons.Visible = this.ButtonsVisible;
      this.PerformLayout(this.pnlButtons, "Visible");
      
      this.pnlDokoncitButton.Visible = this.FinishButtonVisible;
      this.PerformLayout(this.pnlDokoncitButton, "Visible");
    }

    private void SetVisibleToFDavka(bool visible)
    {
      responseViewerFDavka.Visible = visible; 
      pnlFDavka.Visible = visible;
    }

    private void SetVisibleToKDavka(bool visible)
    {
      responseViewerKDavka.Visible = visible;
      pnlKdavka.Visible = visible;
    }

    /// <summary>
    /// tlac obsahujuci vsetky potrebne informacie k odeslaným dávkám na VZP
    /// </summary>
    private void Print()
    {
      // The template takes two slots, one per batch; a batch without a response contributes an
      // empty string, and no attachment results are added to the report.
      var html = string.Format(Properties.Resources.VZPResponseReport,
        this.Response.KDavkaHasAnyRespons() ? responseViewerKDavka.GetHTMLBody() : string.Empty,
        this.Response.FDavkaHasAnyRespons() ? responseViewerFDavka.GetHTMLBody() : string.Empty);
      // The browser control is 2 by 4 pixels and exists only to render and print this HTML.
      this.webBrowserCtrl.DocumentText = html;
      this.webBrowserCtrl.PrintWithPreviewUI();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
