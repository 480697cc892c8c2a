/*
 * Decides whether the "assign workspace" control is shown, using the last enrolment status passed
 * to UpdateServerStatus. The control is visible only when a status is present, its workplace
 * mapping status is "notallowed", its user status is "tokenknown", and the licence helper reports
 * no violation. Otherwise it is collapsed. The integration system code and name are read from the
 * parent on every access. UpdateServerStatus stores the new status and then raises PropertyChanged
 * for Visibility, so the binding reads the getter again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.lib;

using Tools = valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    public partial class AssignWorkspaceNeededControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
    {
        #region Fields

        private readonly AssignWorkspaceNeededControlModelParent parent;

        private EnrollUserAndWorkspaceOutputWrapper serverStatus;

        #endregion Fields

        #region Constructors

        public AssignWorkspaceNeededControlModel(AssignWorkspaceNeededControlModelParent parent)
        {
            this.parent = parent;
        }
        #endregion Constructors

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        public string IntegrationSystemCode => parent.IntegrationSystemCode;
        public string SystemName => parent.SystemName;
        public Visibility Visibility
        {
            get
            {
                bool visible = serverStatus != null
                                && "notallowed".Equals(serverStatus.WorkplaceMappingStatus) 
                                && "tokenknown".Equals(serverStatus.UserStatus);

                // When no status has arrived yet, serverStatus?.LicenceStatus hands the helper
                // null. A reported licence violation collapses the control even if both status
                // checks passed.
                LicenceControlHelper licenceStatus = new LicenceControlHelper(serverStatus?.LicenceStatus);
                if (licenceStatus.IsLicenceViolation)
                {
                    visible = false;
                }

                return visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Nothing to prepare: this model uses no dispatcher or timer.
        /// </summary>
        public void Init(Dispatcher dispatcher)
        {
        }


        internal void UpdateServerStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
        {
            // The status is stored before the notification is raised, so the Visibility getter
            // sees the new value when the binding calls it.
            this.serverStatus = serverStatus;
            foreach (string propertyName in new string[] {
                        nameof(Visibility)
                })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Methods
    }
}
