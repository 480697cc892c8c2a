/*
 * Shows one VZP mailbox message by deserializing the record's raw bytes and making exactly one
 * child viewer visible. Assigning MailboxMessageRecord runs RefreshControls. On a failed parse it
 * fills the error viewer with the message and raw text. On a successful parse it casts the payload
 * to the type for the reported service and passes it to the matching viewer. SetActiveViewer then
 * hides every other child control and docks the chosen one to fill the area. Settings is pushed
 * into three of the child viewers.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;

namespace ECommunication.UI.VZP.Mailboxes
  {
  /// <summary>
  /// Zobrazení detailu zprávy (i poškozené) z poštovní schránky VZP.
  /// </summary>
  /// <remarks>
  /// JSD-816
  /// </remarks>
  internal partial class MailboxMessageViewer : UserControl
    {
    /// <summary>
    /// Written only through the MailboxMessageRecord setter, so every change of record also
    /// rebuilds the display.
    /// </summary>
    private ECommunication.Mailboxes.IMailboxMessageRecord _mailboxMessageRecord;
    /// <summary>
    /// Zdroj dat, který zobrazuji.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public ECommunication.Mailboxes.IMailboxMessageRecord MailboxMessageRecord
      {
      get
        {
        return _mailboxMessageRecord;
        }
      set
        {
        _mailboxMessageRecord = value;
        // Runs on every assignment, even of the same record or null; null hides all child viewers.
        RefreshControls();
        }
      }

    /// <remarks>
    /// JSD-1320
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public PortalSettings Settings
      {
      get
        {
        // Read back from the account-settings viewer alone, while the setter below writes the same
        // value to three viewers.
        return nastaveniUctuResponseViewer.Settings;
        }
      set
        {
        nastaveniUctuResponseViewer.Settings = value;
        nastaveniUctu2ResponseViewer.Settings = value;
        kdavkaResponseViewer.Settings = value;
        }
      }

    public MailboxMessageViewer()
      {
      InitializeComponent();
      }

    /// <summary>
    /// Works out which viewer to show and fills it, then calls SetActiveViewer once at the end; any
    /// exception thrown before that leaves the previously shown viewer visible.
    /// </summary>
    private void RefreshControls()
      {
      UserControl viewer = null;
      ECommunication.VZP.AsyncServiceName serviceName = ECommunication.VZP.AsyncServiceName.None;
      object payload = null;
      if (this.MailboxMessageRecord != null)
        {
        // The result carries a Success flag; when it is false, ErrorMessage and the raw texts
        // describe the damaged message instead of a payload.
        ECommunication.VZP.IPortalVzpMessageSoapResponse deserializedMessageSoapResponse = ECommunication.VZP.SerializationHelper.DeserializeMessageSoapResponse(this.MailboxMessageRecord.RawBytes);
        if (deserializedMessageSoapResponse.Success)  // Úspěšně přečteno
          {
          serviceName = deserializedMessageSoapResponse.ServiceName;
          payload = deserializedMessageSoapResponse.DeserializedPayload;
          // A successful parse must yield a payload; throwing here propagates out of the
          // MailboxMessageRecord setter rather than showing an empty viewer.
          if (payload == null)
            throw new InvalidOperationException("Null payload on successfuly parsed message!");  // Interní chyba.... na které bysem mel asi rovnou upozornit!
          }
        else
          {
          this.errorResponseViewer.ErrorMessage = deserializedMessageSoapResponse.ErrorMessage;
          // Prefers the extracted payload text and falls back to the whole raw message text when
          // that is null or empty.
          this.errorResponseViewer.RawContent = deserializedMessageSoapResponse.GetRawPayloadText();
          if (String.IsNullOrEmpty(this.errorResponseViewer.RawContent))
            {
            this.errorResponseViewer.RawContent = deserializedMessageSoapResponse.RawText;
            }
          viewer = this.errorResponseViewer;
          }
        }
      // Still null after a successful read, and also when no record is set. A null record skips
      // the switch and leaves no viewer shown.
      if (viewer == null && this.MailboxMessageRecord != null)
        {
        // Each case casts the payload to the generated type for that service, so a payload of
        // another type throws InvalidCastException. Any service without a case, None included,
        // reaches the default and throws NotImplementedException.
        switch (serviceName)
          {
          case ECommunication.VZP.AsyncServiceName.PrevzetiSouboruDavekZPB2B:
            this.kdavkaResponseViewer.Response = (ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved)payload;
            viewer = this.kdavkaResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.FakturaZaObdobiB2B:
            this.fzoResponseViewer.Response = (ECommunication.VZP.XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BOdpovedTyp)payload;
            viewer = this.fzoResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.FakturaZaDavkyB2B:
            this.fzdResponseViewer.Response = (ECommunication.VZP.XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BOdpovedTyp)payload;
            viewer = this.fzdResponseViewer;
            break;
          // Unlike the other viewers, both account-settings viewers also get the record's
          // SubmissionID and HICCode through SetResponse.
          case ECommunication.VZP.AsyncServiceName.nastaveniB2BUctu:
            //JSD-1039
            this.nastaveniUctuResponseViewer.SetResponse((ECommunication.VZP.XSD.B2BUpdateResponse.nastaveniB2BUctuOdpoved)payload, this.MailboxMessageRecord.SubmissionID, this.MailboxMessageRecord.HICCode);
            viewer = this.nastaveniUctuResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.nastaveniB2BUctu2:
            //JSD-1039
            this.nastaveniUctu2ResponseViewer.SetResponse((ECommunication.VZP.XSD.B2BUpdate2.nastaveniB2BUctu2Odpoved)payload, this.MailboxMessageRecord.SubmissionID, this.MailboxMessageRecord.HICCode);
            viewer = this.nastaveniUctu2ResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.PredaniZpravyTlacB2B:
            // JSD-1147
            this.predaniZpravyTlacB2BResponseViewer.Response = (ECommunication.VZP.XSD.PredaniZpravyTlacB2B.PredaniZpravyTlacB2BOdpoved)payload;
            viewer = this.predaniZpravyTlacB2BResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.PredaniZpravyINFB2B:
            // JSD-1172
            this.predaniZpravyINFB2BResponseViewer.Response = (ECommunication.VZP.XSD.PredaniZpravyINFB2B.PredaniZpravyINFB2BOdpoved)payload;
            viewer = this.predaniZpravyINFB2BResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.ValidacniProtokolDavekZdravPeceB2B:
            // JSD-1283
            this.validacniProtokolDavekZdravPeceB2BResponseViewer.Response = (ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.ValidacniProtokolDavekZdravPeceB2BOdpovedTyp)payload;
            viewer = this.validacniProtokolDavekZdravPeceB2BResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.ProtokolDavekUzaverekZdravPeceB2B:
            // JSD-1328
            this.protokolDavekUzaverekZdravPeceB2BResponseViewer.Response = (ECommunication.VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B.ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp)payload;
            viewer = this.protokolDavekUzaverekZdravPeceB2BResponseViewer;
            break;
          case ECommunication.VZP.AsyncServiceName.PredaniZpravyCSCB2B:
            // JSD-1439
            this.predaniZpravyCSCB2BResponseViewer.Response = (ECommunication.VZP.XSD.PredaniZpravyCSCB2B.PredaniZpravyCSCB2B)payload;
            viewer = this.predaniZpravyCSCB2BResponseViewer;
            break;
          default:
            throw new NotImplementedException(String.Format("Response viewer of service '{0}' is not implemented yet", serviceName));
          }
        }
      this.SetActiveViewer(viewer);
      }

    /// <summary>
    /// Hides every child control except the given viewer, then either clears the scroll minimum or
    /// shows and sizes the viewer.
    /// </summary>
    private void SetActiveViewer(UserControl viewer)
      {
      // Walks all child controls, including viewers not chosen by RefreshControls, so a viewer
      // left visible from an earlier record is hidden.
      foreach (Control c in this.Controls)
        { // Skrytí všech prvků mimo aktivní viewer:
        if (c != viewer)
          {
          c.Visible = false;
          }
        }
      // Null only when no record is set, and then nothing is shown. The parent
      // starts scrolling once it is smaller than the chosen viewer's minimum size, e.g. 240 x 175
      // for the print-message viewer.
      if (viewer == null)
        {
        this.AutoScrollMinSize = System.Drawing.Size.Empty;
        return;
        }
      this.AutoScrollMinSize = viewer.MinimumSize;
      // Fill replaces the Top docking set in the designer, so the chosen viewer takes the whole
      // client area instead of its stacked designer slot.
      viewer.Dock = DockStyle.Fill;
      viewer.Visible = true;
      }

    }
  }
