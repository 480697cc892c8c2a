/*
 * Hosts two full-size panels, ctrFronta and ctrStore, and shows only one of them at a time. User
 * properties, user configuration and the SQL client set on the form are passed on to both
 * controls. Each control's change-tab event makes the form swap which panel is visible. The first
 * panel is chosen from WhereBegin when the form is shown. Saving and restoring preferences go
 * through the base form's wrapper, and then each control adds its own entries.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.Tools.UI.Common;
using valvivex.eneschopenka.UI.Sklad;
using valvivex.eneschopenka.UI.Fronta;
using valvivex.eneschopenka.UI.GridSupport;
using valvivex.eneschopenka.UI.DataModel;
using valvivex.eneschopenka.UI.ConfigurationUser;

namespace valvivex.eneschopenka.UI.MainFrm
{
    /// 
    /// Vedúca aplikačnej časti, ktorá navzájom prepája obrazovky
    /// a doplňujúcu podporu pre prácu s používateľským interfacom
    /// 
    public partial class MainFrm : GraphicBaseFrm
    {
        private UserProperties userProperties;


        internal UserProperties UserProperties
        {
            get
            {
                return this.userProperties;
            }
            set
            {
                this.userProperties = value;
                // Forwards the value to both controls so they work with the same object. This
                // needs the controls that the constructor creates through InitializeComponent.
                this.ctrFronta.UserProperties = this.UserProperties;
                this.ctrStore.UserProperties = this.UserProperties;
            }
        }

        ConfUser confUser;

        internal ConfUser Confuser
        {
            get
            {
                return this.confUser;
            }

            set
            {
                this.confUser = value;
                // The same configuration reference goes to both controls, in the same way as
                // UserProperties.
                ctrFronta.Confuser = confUser;
                ctrStore.Confuser = confUser;
            }
        }


        public override System.Drawing.Bitmap HeaderBitmap
        {
            get
            {
                return Properties.Resources.HeaderMain;
            }
        }




         /// <summary>
         /// Both panels start hidden and OnShown decides which one appears. Each control's
         /// change-tab event is wired here to the handler that swaps visibility.
         /// </summary>
         public MainFrm()
            : base(UIHelper.FormScalingFactor)
        {
            InitializeComponent();
            this.ctrFronta.Visible = false;
            this.ctrStore.Visible = false;
            this.ctrFronta.OnCtrFronta_ChangeTabToSklad += CtrFronta_ChangeTabToStore;
            this.ctrStore.OnCtrStore_ChangeTabToFronta += CtrStore_ChangeTabToFronta;
        }


        /// <summary>
        /// This field is read only in OnShown, so a value set after the form is shown has no
        /// effect. Only PnDoklMode opens ctrFronta; every other value, including the default when
        /// the field was never set, opens ctrStore.
        /// </summary>
        PnMode whereBegin;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (this.whereBegin == PnMode.PnDoklMode)
            {
                this.ctrStore.Visible = false;
                this.ctrFronta.Visible = true;
            }           
            else
            {

                this.ctrFronta.Visible = false;
                this.ctrStore.Visible = true;

            }

        }


        internal PnMode WhereBegin
        {
            set
            {
                this.whereBegin = value;
            }
        }

        void CtrStore_ChangeTabToFronta(object sender, EventArgs e)
        {
            // Copies the outgoing panel's size before the swap so the newly shown panel matches
            // it. Both panels are docked Fill, so layout then keeps them at the client size.
            this.ctrFronta.Width = this.ctrStore.Width;
            this.ctrFronta.Height = this.ctrStore.Height;
            this.ctrStore.Visible = false;
            this.ctrFronta.Visible = true;
        }

        void CtrFronta_ChangeTabToStore(object sender, EventArgs e)
        {
            this.ctrStore.Width = this.ctrFronta.Width;
            this.ctrStore.Height = this.ctrFronta.Height;
            this.ctrFronta.Visible = false;
            this.ctrStore.Visible = true;
        }


        /// <summary>
        /// The getter reads from ctrFronta only, while the setter feeds both controls, so both hold
        /// the same client after a set.
        /// </summary>
        internal EpnSqlClient EpnSqlClient
        {
            get
            {
                return this.ctrFronta.EpnSqlClient;
            }
            set
            {
                this.ctrFronta.EpnSqlClient = value;
                this.ctrStore.EpnSqlClient = value;
            }
        }

        /// <summary>
        /// The base form builds the wrapper, each control adds its entries, and then one Save
        /// writes everything. Any exception is traced and swallowed, so the method returns whatever
        /// wrapper was built, or null, and never stops the form.
        /// </summary>
        protected override FormPreferencesWrapper SaveUserPreferences()
        {
            FormPreferencesWrapper wrpFrontaform = null;
            try
            {
                TraceHelper.WriteLine(this, "+", "SaveUserPreferences");
                wrpFrontaform = base.SaveUserPreferences();
                if (wrpFrontaform != null)
                {

                    ctrFronta.SaveUserPreferences(wrpFrontaform);
                    ctrStore.SaveUserPreferences(wrpFrontaform);
                    wrpFrontaform.Save();
                }
                TraceHelper.WriteLine(this, "-", "SaveUserPreferences");
            }
            catch (Exception e)
            {
                TraceHelper.WriteLine(this, "x", "SaveUserPreferences", e);
            }
            return wrpFrontaform;
        }

        /// <summary>
        /// Works like SaveUserPreferences but with no Save. When the base returns null, both
        /// controls keep their current layout.
        /// </summary>
        protected override FormPreferencesWrapper RestoreUserPreferences()
        {
            FormPreferencesWrapper wrpFrontaform = null;
            try
            {
                TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
                wrpFrontaform = base.RestoreUserPreferences();
                if (wrpFrontaform != null)
                {

                    ctrFronta.RestoreUserPreferences(wrpFrontaform);
                    ctrStore.RestoreUserPreferences(wrpFrontaform);

                }
                TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
            }
            catch (Exception e)
            {
                TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", e);
            }
            return wrpFrontaform;
        }

        #region Delegáti obslužných metód udalostí

        /// <summary>
        /// The settings button opens ctrFronta's configuration whichever panel is visible, and
        /// e.Handled is left unchanged.
        /// </summary>
        private void MainFrm_SettingsClick(object sender, HandledEventArgs e)
        {
            ctrFronta.ShowConfiguration();
        }

        
        /// <summary>
        /// Only ctrFronta is told about the closing. It receives the same FormClosingEventArgs, so
        /// setting Cancel there would keep the form open.
        /// </summary>
        private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.ctrFronta.OnFormClosed(sender, e);
        }
        #endregion

    }
}
