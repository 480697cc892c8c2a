using System;
using VALVIVEX.Tools.UI.Common;
using ECommunication.VZP;
using ECommunication.VZP.AlternativePortal;
using VALVIVEX.Tools.UI;
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.VZP.AlternativePortal
  {
  /// <summary>
  /// Hlavní ovládací prvek zobrazující pro odesílání zpráv na alternativní portál VZP.
  /// Nasazuje podřízené prvky navigující user mezi jednotlivými kroky.
  /// </summary>
  internal partial class AltWizzardControl : UserControl
    {
    #region Constructors

    public AltWizzardControl()
      {
      InitializeComponent();

      // Runs after InitializeComponent has set BackColor to white, so every page gets that color.
      foreach (TabPage page in this.tcContent.TabPages)
        {
        page.BackColor = this.BackColor;
        }
      }

    protected override void OnLoad(EventArgs e)
      {
      base.OnLoad(e);
      // AfterLoad is queued behind the current message, so the host can still assign Request and
      // the other properties during its own load before the null check runs. The check is skipped
      // in design mode.
      if (!UIHelper.IsDesignMode(this))
        this.BeginInvoke(new MethodInvoker(this.AfterLoad));
      }

    private void AfterLoad()
      {
      if (this.Request == null)
        {
        throw new InvalidOperationException("At least Request must be specified");
        }

      this.SetSigningControl();
      }

    #endregion // Constructors

    #region Properties

    /// <summary>
    /// Zpráva, kterou podepisuju a pak posílám.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public Request Request
      {
      get
        {
        // The request is kept only in the child controls. The setter gives the same object to
        // signing and sending, so reading it from signing is enough.
        return this.wizardSigningControl.Request;
        }

      set
        {
        if (value == null)
          throw new ArgumentNullException("value");
        this.wizardSigningControl.Request = value;
        this.wizardSendingControl.Request = value;
        }
      }

    /// <summary>
    /// A nejnovější stavy vlajek (u některý se ještě může změnit).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool SendFDavkaChecked
      {
      get
        {
        // The flags live only in the signing control. The sending control never receives them.
        return this.wizardSigningControl.SendFDavkaChecked;
        }
      set
        {
        this.wizardSigningControl.SendFDavkaChecked = value;
        }
      }

    /// <summary>
    /// A nejnovější stavy vlajek (u některý se ještě může změnit).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool SendKDavkaChecked
      {
      get
        {
        return this.wizardSigningControl.SendKDavkaChecked;
        }
      set
        {
        this.wizardSigningControl.SendKDavkaChecked = value;
        }
      }

    /// <summary>
    /// Uživatel používající A portál.
    /// </summary>
    /// <remarks>
    /// JSD-1437
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string User
      {
      get
        {
        return this.wizardSigningControl.User;
        }
      set
        {
        // Signing and sending each keep their own copy, so both are set together.
        this.wizardSigningControl.User = value;
        this.wizardSendingControl.User = value;
        }
      }

    /// <summary>
    /// Kód poskytovatele.
    /// </summary>
    /// <remarks>
    /// JSD-1370
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string HealthCareProviderCode
      {
      get
        {
        return this.wizardSigningControl.HealthCareProviderCode;
        }
      set
        {
        this.wizardSigningControl.HealthCareProviderCode = value;
        this.wizardSendingControl.HealthCareProviderCode = value;
        }
      }

    /// <summary>
    /// Kód zdravotní pojišťovny.
    /// </summary>
    /// <remarks>
    /// Kód a název odesílací ZP oddělím, abych mohl v self-testu vůči kódu VZP použít jiný kód.
    /// JSD-1370
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string HealthInsuranceCompanyCode
      {
      get
        {
        return this.wizardSigningControl.HealthInsuranceCompanyCode;
        }
      set
        {
        // This code also picks the per-insurer entry in Settings. Changing it switches which URLs
        // and certificate are read, and where the chosen certificate is stored.
        this.wizardSigningControl.HealthInsuranceCompanyCode = value;
        this.wizardSendingControl.HealthInsuranceCompanyCode = value;
        }
      }

    /// <summary>
    /// Název zdravotní pojišťovny.
    /// </summary>
    /// <remarks>
    /// Kód a název odesílací ZP oddělím, abych mohl v self-testu vůči kódu VZP použít jiný kód.
    /// JSD-1370
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string HealthInsuranceCompanyName
      {
      get
        {
        return this.wizardSigningControl.HealthInsuranceCompanyName;
        }
      set
        {
        this.wizardSigningControl.HealthInsuranceCompanyName = value;
        this.wizardSendingControl.HealthInsuranceCompanyName = value;
        }
      }

    /// <summary>
    /// Bereme odpověď z posledního pokusu.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public ECommunication.VZP.AlternativePortal.Response Response
      {
      get
        {
        return this.wizardResponseControl.Response;
        }
      }

    /// <summary>
    /// Never null: it starts as an empty instance and the setter rejects null.
    /// </summary>
    private PortalVzpSettings _settings = new PortalVzpSettings();
    /// <summary>
    /// Nastavení portálu.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public PortalVzpSettings Settings
      {
      get
        {
        return _settings;
        }

      set
        {
        if (value == null)
          throw new ArgumentNullException("value");
        _settings = value;
        }
      }

    /// <summary>
    /// Mohu se zavřít a tedy zrušit celou despatch? Ne, pokud právě probíhá podepisování nebo asynchronní odesílání.
    /// JSD-1435
    /// </summary>
    public bool CanClose
      {
      get
        {
        // False while signing or asynchronous sending is running. Hosts check this before closing.
        return
            !this.wizardSigningControl.IsSigning
            &&
            !this.wizardSendingControl.IsAsyncProcessing;
        }
      }

    #endregion // Properties

    #region Events

    /// <summary>
    /// Požadavek na uzavření okna.
    /// </summary>
    public event EventHandler CloseRequested;
    protected virtual void OnCloseRequested(EventArgs e)
      {
      if (this.CloseRequested != null)
        {
        this.CloseRequested(this, e);
        }
      }

    /// <summary>
    /// Požadavek na vyvolání nastavení VZP.
    /// </summary>
    public event EventHandler SettingsRequested;
    protected virtual void OnSettingsRequested(EventArgs e)
      {
      if (this.SettingsRequested != null)
        {
        this.SettingsRequested(this, e);
        }
      }
    #endregion // Events

    #region Nested helpers

    /// <summary>
    /// Nasadí/aktivuje podřízený prvek podpisu.
    /// </summary>
    private void SetSigningControl()
      {
      // RefreshSettings runs after the tab switch. Its SelectedTab check therefore sees tpSigning
      // and activates the signing control a second time, now with the certificate loaded from
      // settings.
      this.tcContent.SelectedTab = this.tpSigning;
      this.wizardSigningControl.Activate();
      this.RefreshSettings();
      }

    /// <summary>
    /// Zavření bez posílání přes interrupt event.
    /// Propagace až ven.
    /// </summary>
    /// <param name="sender">ignored</param>
    /// <param name="e">ignored</param>
    private void SigningControl_Interrupt(object sender, EventArgs e)
      {
      this.OnCloseRequested(e);
      }

    /// <summary>
    /// Podepsáno, odesílaje.
    /// </summary>
    /// <param name="sender">ignored</param>
    /// <param name="e">ignored</param>
    private void SigningControl_Next(object sender, EventArgs e)
      {
      // Creates the entry for this insurer if it is missing, so the certificate choice always has
      // a place to be stored.
      var specificPortalSettings = Settings.GetOrCreateSpecificPortalSettings(HealthInsuranceCompanyCode);

      // JSD-940: Pamatuje se nezávisle na validitě
      if (this.wizardSigningControl.RememberCertificate)
        specificPortalSettings.SigningCertificateInfo = this.wizardSigningControl.Certificate;
      else
        specificPortalSettings.SigningCertificateInfo = null;

      // Jdeme na sending:
      this.SetSendingControl();
      // Sending starts only after SetSendingControl, because its RefreshSettings call gives the
      // sending control this insurer's portal URL and response-certificate URL.
      this.wizardSendingControl.SendRequest();
      }

    /// <summary>
    /// Nasadí/aktivuje podřízený prvek odesílání.
    /// </summary>
    private void SetSendingControl()
      {
      this.tcContent.SelectedTab = this.tpSending;
      this.wizardSendingControl.Activate();
      this.RefreshSettings();
      }

    /// <summary>
    /// Chci jít na předchozí krok. To je jediný, co můžu zvnějšku ovlivnit, celek mou poslat zprávu.
    /// </summary>
    /// <param name="sender">Ignored</param>
    /// <param name="e">Ignored</param>
    private void SendingControl_Back(object sender, EventArgs e)
      {
      // Going back reads the certificate from settings again. If remembering was unchecked on
      // Next, the signing control's certificate is now null.
      this.SetSigningControl();
      }

    /// <summary>
    /// Odesláno se stavem logicky OK. To nemusí znamenat, že v databázi je petpis, ale že transfer proběl OK.
    /// </summary>
    /// <param name="sender">ignored</param>
    /// <param name="e">ignored</param>
    private void SendingControl_Next(object sender, EventArgs e)
      {
      this.SetResponseControl();
      }

    /// <summary>
    /// Nasadí/aktivuje podřízený prvek odpovědi. Nastavím do něj odpověď z posledního pokusu.
    /// </summary>
    private void SetResponseControl()
      {
      // Takes the response of the latest send attempt.
      this.wizardResponseControl.Response = this.wizardSendingControl.Response;
      // Overwritten only when the sending control has a certificate. Otherwise the response
      // control keeps the value from an earlier attempt.
      if (this.wizardSendingControl.ResponseSignatureCertificate != null)
        {
        this.wizardResponseControl.TrustedSignatureCertificate = this.wizardSendingControl.ResponseSignatureCertificate;
        }
      this.tcContent.SelectedTab = this.tpResponse;
      this.wizardResponseControl.Activate();
      }

    /// <summary>
    /// Odpověď zobrazena, požadavek na uzavření.
    /// </summary>
    /// <param name="sender">ignored</param>
    /// <param name="e">ignored</param>
    private void ResponseControl_Next(object sender, EventArgs e)
      {
      this.OnCloseRequested(e);
      }

    /// <summary>
    /// Z aplikace zvnějšku se mohou změnit URL, pokud se změní atd. Dtto podpisový certifikát pověřený tím či onim.
    /// </summary>
    /// <param name="sender">ignored</param>
    /// <param name="e">ignored</param>
    private void ContentControl_Settings(object sender, EventArgs e)
      {
      Cursor.Current = Cursors.WaitCursor;
      try
        {
        // Propaguju vně...
        OnSettingsRequested(e);
        // Refreshed after the host's handler, so any URL or certificate it changed reaches the
        // child controls. Errors from either step are shown, not rethrown.
        this.RefreshSettings();
        }
      catch (Exception ex)
        {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
        }
      // Placed after the catch, so a failing settings handler still restores the cursor.
      Cursor.Current = Cursors.Default;
      }

    /// <summary>
    /// Propagace dat, která mohla přijít vně povolaným OnShowSettings.
    /// </summary>
    private void RefreshSettings()
      {
      PortalVzpSpecificSettings specificPortalSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.HealthInsuranceCompanyCode);
      this.wizardSigningControl.Certificate = specificPortalSettings.SigningCertificateInfo;
      // Activates only when the signing step is the visible one. A refresh made while on sending
      // leaves the hidden signing control alone.
      if (this.tcContent.SelectedTab == this.tpSigning)
        {
        this.wizardSigningControl.Activate();
        }
      this.wizardSendingControl.Url = specificPortalSettings.AlternativePortalURL;
      this.wizardSendingControl.ResponseSignatureCertificateURL = specificPortalSettings.AlternativePortalResponseSignatureCertificateURL;
      }

    #endregion // Nested helpers
    }
  }
