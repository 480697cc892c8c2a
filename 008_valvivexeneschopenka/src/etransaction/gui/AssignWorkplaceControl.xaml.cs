/*
 * Hosts a control that lets the user pick a workplace from an external system and bind it to the
 * program's current workplace. The view model gets the server's enrollment status through
 * UpdateServerStatus, which merges the free and used workplace lists into the bound collection and
 * raises change notifications. Visibility, the caption and the enabled state are all derived from
 * that status and from the selection. The assign action goes to the parent, which also supplies
 * the system name, the code and the tooltip.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Linq;
using valvivex.lib;
using valvivex.etransaction.Integration;
using valvivex.eneschopenka.etransaction.Wrapper;

namespace valvivex.eneschopenka.etransaction.gui
{
    public partial class AssignWorkplaceControl
    {
        #region Constructors

        public AssignWorkplaceControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Does nothing unless the DataContext is an AssignWorkplaceControlModel, so the button is
        /// inert until a model is bound.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as AssignWorkplaceControlModel;
            if (model != null)
            {
                model.AssignButtonClick();
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds no service of its own: the data comes in through UpdateServerStatus, and the assign
    /// action goes out through the parent given to the constructor.
    /// </summary>
    public class AssignWorkplaceControlModel : IModel, System.ComponentModel.INotifyPropertyChanged, IIntegrationSystemAware
    {
        #region Constructors

        public AssignWorkplaceControlModel(IAssignWorkplaceControlModelParent parent)
        {
            this.parent = parent;
        }

        #endregion

        #region Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Fields

        private readonly IAssignWorkplaceControlModelParent parent;

        /// <summary>
        /// Created once and then changed in place, never replaced, so a binding to
        /// AvailableWorkplaces keeps tracking the same collection.
        /// </summary>
        private ObservableCollection<WorkplaceItemWrapper> availableWorkplaces = new ObservableCollection<WorkplaceItemWrapper>();

        private WorkplaceItemWrapper selectedWorkplace;

        /// <summary>
        /// Holds the last status passed to UpdateServerStatus; while it is null, Visibility yields
        /// Collapsed.
        /// </summary>
        private EnrollUserAndWorkspaceOutputWrapper serverStatus;

        #endregion

        #region Properties

        public string AssignButtonCaption
        {
            // Shows the take-over caption only when the selected item's Usage is Used, and the
            // assign caption otherwise, including when nothing is selected.
            get { return SelectedWorkplace != null && SelectedWorkplace.Usage == WorkplaceItemWrapper.UsageType.Used ? "Převzít vybrané pracoviště" : "Přiřadit vybrané pracoviště"; }
        }

        public ObservableCollection<WorkplaceItemWrapper> AvailableWorkplaces
        {
            get { return this.availableWorkplaces; }
        }

        public object InfoToolTip
        {
            // Computed by the parent on every read, so the tooltip follows the parent's current
            // state.
            get { return this.parent.GenerateAssignWorkplaceToolTip(); }
        }

        public string IntegrationSystemCode { get { return parent.IntegrationSystemCode; } }

        public bool IsAssignButtonEnabled
        {
            get { return SelectedWorkplace != null; }
        }

        /// <summary>
        /// The setter raises PropertyChanged for the caption and the enabled flag, because both are
        /// derived from the selection and would otherwise stay stale in the UI.
        /// </summary>
        public WorkplaceItemWrapper SelectedWorkplace
        {
            get { return this.selectedWorkplace; }
            set
            {
                this.selectedWorkplace = value;
                foreach (string propertyName in new[] { "AssignButtonCaption", "IsAssignButtonEnabled" })
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }

        public string SystemName { get { return parent.SystemName; } }

        public Visibility Visibility
        {
            get
            {
                // Shows the control only when the mapping status is exactly "needed" and the user
                // status is exactly "tokenknown"; the comparisons are case-sensitive, and a null
                // status fails both.
                bool shouldDisplay = serverStatus != null && "needed".Equals(serverStatus.WorkplaceMappingStatus) && "tokenknown".Equals(serverStatus.UserStatus);
                var helper = new LicenceControlHelper(serverStatus != null ? serverStatus.LicenceStatus : null);
                // A licence violation reported by the helper hides the control even when both
                // status checks pass.
                if (helper.IsLicenceViolation)
                {
                    shouldDisplay = false;
                }
                return shouldDisplay ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion

        #region Operations

        public void AssignButtonClick()
        {
            var result = MessageBoxResult.Yes;
            // Asks for confirmation only when the workplace is already used elsewhere; the dialog
            // defaults to No, and any answer other than Yes cancels the assignment.
            if (SelectedWorkplace.Usage == WorkplaceItemWrapper.UsageType.Used)
            {
                result = System.Windows.MessageBox.Show(string.Format("Toto vybrané pracoviště {0} je již přiřazeno k jinému pracovišti Vašeho programu uvedeném v závorce výše u toho pracoviště. Opravdu chcete navázat výše zvolené pracoviště systému {0} na aktuální pracoviště programu, na kterém jste právě přihlášeni? Odebere se tím původní vazba pracovišť.", SystemName), "Dotaz při integraci s externím systémem.", MessageBoxButton.YesNo, MessageBoxImage.Question, System.Windows.MessageBoxResult.No);
            }

            if (result == MessageBoxResult.Yes)
            {
                // Passes just the workplace Id to the parent, which carries out the assignment.
                this.parent.AssignWorkplace(this.SelectedWorkplace != null ? this.SelectedWorkplace.Id : null);
            }
        }

        public void Init(Dispatcher dispatcher)
        {
        }

        internal void UpdateServerStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
        {
            this.serverStatus = serverStatus;
            if (serverStatus != null)
            {
                // Union removes duplicates using the wrappers' equality, so a workplace that
                // appears in both lists is shown once, placed where it first occurs.
                var allWorkplaces = serverStatus.AvailableWorkplacesForAssign
                                                .Union(serverStatus.UsedWorkplaceForAssign)
                                                .ToArray();

                // Positive means the collection has too many items and negative means too few; for
                // example, 5 current items against 3 new ones gives 2.
                int itemsCountDiff = this.availableWorkplaces.Count - allWorkplaces.Length;
                // Replaces only the positions whose items differ, so unchanged rows keep their
                // objects and any selection bound to them.
                for (int i = 0; i < Math.Min(this.availableWorkplaces.Count, allWorkplaces.Length); i++)
                {
                    if (!this.availableWorkplaces[i].Equals(allWorkplaces[i]))
                    {
                        this.availableWorkplaces[i] = allWorkplaces[i];
                    }
                }

                if (itemsCountDiff > 0)
                {
                    for (int i = 0; i < itemsCountDiff; i++)
                    {
                        // Removes from the end; with a diff of 2 and 5 items, indexes 4 and then 3
                        // go.
                        this.availableWorkplaces.RemoveAt(this.availableWorkplaces.Count - 1);
                    }
                }
                else
                {
                    for (int i = 0; i < Math.Abs(itemsCountDiff); i++)
                    {
                        // Appends the tail of the new list; for 2 current items against 5 new ones
                        // the diff is -3, so indexes 5-3+0=2, 3 and 4 are added.
                        this.availableWorkplaces.Add(allWorkplaces[allWorkplaces.Length + itemsCountDiff + i]);
                    }
                }
            }
            else
            {
                this.availableWorkplaces.Clear();
            }

            // Notifies all derived properties, since a new status can change the visibility and
            // the list and, through the list, the selection-dependent caption and enabled state.
            foreach (string propertyName in new[] { "AvailableWorkplaces", "Visibility", "AssignButtonCaption", "IsAssignButtonEnabled" })
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        /// <summary>
        /// Implemented by the owning model; besides the assign action and the tooltip it provides
        /// the SystemName and IntegrationSystemCode that this model passes through.
        /// </summary>
        public interface IAssignWorkplaceControlModelParent : IIntegrationSystemAware
        {
            void AssignWorkplace(string workplaceId);
            object GenerateAssignWorkplaceToolTip();
        }
    }
}
