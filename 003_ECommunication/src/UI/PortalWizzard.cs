/*
 * Dispatches by the portal type ApplicationSettings gives for a hicCode: SendSubmission converts
 * the generic SubmissionRequest for that portal, opens its wizard with the matching part of
 * Settings and returns the wizard's response, while ShowConfiguration opens the settings dialog.
 * Only the SOLBEDEX wizard can change the caller's request, which is then announced through
 * SubmissionRequestHeaderChanged.
 */
using System;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using ECommunication.Properties;

namespace ECommunication.UI
{
    /// <summary>
    /// Vybere portal pojistovny podle jejiho kodu a spusti jeho pruvodce odeslanim nebo
    /// nastavenim.
    /// </summary>
    internal class PortalWizzard
    {
        /// <summary>
        /// Starts non-null and the setter rejects null, so the reads of its portal parts below can
        /// rely on an instance.
        /// </summary>
        private PortalSettings _settings = new PortalSettings();

        public PortalSettings Settings
        {
            get { return _settings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _settings = value;
            }
        }

        public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;

        protected virtual void OnSubmissionRequestHeaderChanged(SubmissionRequestHeaderChangedEventArgs e)
        {
            if (SubmissionRequestHeaderChanged != null)
                SubmissionRequestHeaderChanged(this, e);
        }

        public bool SupportsHic(string hicCode)
        {
            // A null portal type means the code has no portal, which SendSubmission would reject
            // with a UserException.
            return ApplicationSettings.GetDefaultPortalTypeForHic(hicCode) != null;
        }

        public DialogResult ShowConfiguration(string hicCode, IntPtr dlgOwnerHandle)
        {
            // VZP uses its own wizard's ModifySettings; every other code, including one with no
            // portal type, goes to the common configuration dialog.
            if (ApplicationSettings.GetDefaultPortalTypeForHic(hicCode) == PortalType.VZP)
                return new VZP.PortalVzpWizzard() { Settings = Settings.PortalVzpSettings }.ModifySettings(hicCode, dlgOwnerHandle);
            UIHelper.ApplyVisualSettings();
            return Starter.ShowZPConfiguration(Settings, hicCode, UIHelper.WindowFromHandle(dlgOwnerHandle));
        }

        /// <summary>
        /// Odesle podani portalem pojistovny; null, kdyz uzivatel pruvodce zrusil.
        /// </summary>
        public IServerResponse SendSubmission(SubmissionRequest request, IntPtr dlgOwnerHandle)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            PortalType? portalType = ApplicationSettings.GetDefaultPortalTypeForHic(request.HicCode);
            // A null portal type, or one not listed here, falls to default and ends in a
            // UserException naming the code.
            switch (portalType)
            {
                case PortalType.PVZP:
                    // The request is filled from the submission before the form gets it; the
                    // form's Response is read after ShowDialog returns, before the form is
                    // disposed.
                    ECommunication.PVZP.PortalPvzpRequest pvzpRequest = new ECommunication.PVZP.PortalPvzpRequest(request.HicCode);
                    pvzpRequest.FillFromSubmissionRequest(request);
                    using (PVZP.WizzardForm frm = new PVZP.WizzardForm())
                    {
                        frm.Request = pvzpRequest;
                        frm.Settings = Settings.PortalPvzpSettings;
                        frm.ShowDialog(UIHelper.WindowFromHandle(dlgOwnerHandle));
                        return frm.Response;
                    }
                case PortalType.PortalZP:
                    using (PortalZP.WizzardForm frm = new PortalZP.WizzardForm())
                    {
                        frm.Settings = Settings.PortalZpSettings;
                        frm.HealthInsuranceCompanyCode = request.HicCode;
                        frm.HealthInsuranceCompanyName = request.HicName;
                        frm.HealthCareProviderCode = request.HcpCode;
                        // The user name comes from the application settings, not from the request.
                        frm.User = ApplicationSettings.Instance.UserName;
                        frm.Request = ECommunication.PortalZP.PortalZpRequest.FromSubmissionRequest(request);
                        frm.ShowDialog(UIHelper.WindowFromHandle(dlgOwnerHandle));
                        return frm.Response;
                    }
                case PortalType.SOLBEDEX:
                    ECommunication.SOLBEDEX.PortalSolbedexRequest solbedexRequest = new ECommunication.SOLBEDEX.PortalSolbedexRequest();
                    solbedexRequest.FillFromSubmissionRequest(request);
                    using (SOLBEDEX.WizzardForm frm = new SOLBEDEX.WizzardForm())
                    {
                        frm.Request = solbedexRequest;
                        frm.Settings = Settings.PortalSolbedexSettings;
                        // the invoice header adjusted to the portal's goes back into the request
                        frm.RequestHeaderChanged += delegate
                        {
                            solbedexRequest.UpdateSubmissionRequest(request);
                            OnSubmissionRequestHeaderChanged(new SubmissionRequestHeaderChangedEventArgs(request));
                        };
                        frm.ShowDialog(UIHelper.WindowFromHandle(dlgOwnerHandle));
                        return frm.Response;
                    }
                case PortalType.VZP:
                    // VZP has no form here; Run shows its own UI and also gets the message
                    // persistor and the user name for UserCreator.
                    VZP.PortalVzpWizzard vzpWizzard = new VZP.PortalVzpWizzard(request.HicCode);
                    vzpWizzard.Settings = Settings.PortalVzpSettings;
                    vzpWizzard.Request = request;
                    vzpWizzard.Persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
                    vzpWizzard.UserCreator = ApplicationSettings.Instance.UserName;
                    return vzpWizzard.Run(dlgOwnerHandle);
                default:
                    throw new UserException(string.Format(Resources.E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET, request.HicCode));
            }
        }
    }
}
