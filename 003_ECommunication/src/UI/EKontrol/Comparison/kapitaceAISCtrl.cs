/*
 * Shows one kapitaceAIS record in read-only text boxes bound to properties of kapitaceAISCmp, and
 * flags fields that differ using three error providers. Setting AisData replaces the object the
 * component wraps. Setting Differences clears every flag, then marks each listed field's text box
 * with the provider chosen by that difference's type. Property paths that match no text box are
 * skipped.
 */
using ECommunication.EKontrol.AIS;
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol.Comparison {
    internal partial class kapitaceAISCtrl : UserControl {
        private Difference[] _differences;

        public kapitaceAISCtrl() {
            InitializeComponent();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public kapitaceAIS AisData {
            get => kapitaceAISCmp.InternalObject;
            // A null value is replaced by a new kapitaceAIS, so this setter never passes null to
            // the component.
            set => kapitaceAISCmp.InternalObject = value ?? new kapitaceAIS();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Difference[] Differences {
            get => _differences;
            set {
                _differences = value;
                RefreshData();
            }
        }

        private void RefreshData() {
            // All three providers are cleared on every child first, so marks from an earlier
            // Differences array don't linger; this also runs when the new value is null.
            foreach (Control ctrl in Controls) {
                epErrors.SetError(ctrl, null);
                epWarnings.SetError(ctrl, null);
                epInfos.SetError(ctrl, null);
            }
            if (Differences is null) {
                return;
            }

            foreach (Difference dif in Differences) {
                Control dataControl = GetControl(dif.Property);
                // A Property with no matching text box, e.g. "kapitace.foo", is skipped rather
                // than failing.
                if (dataControl is null) {
                    continue;
                }

                GetErrorProvider(dif.DifType).SetError(dataControl, ECommunication.Properties.Resources.DATA_ARE_DIFFERENT);
            }
        }

        private ErrorProvider GetErrorProvider(DifferenceType differenceType) {
            switch (differenceType) {
                case DifferenceType.Error:
                    return epErrors;
                case DifferenceType.Warning:
                    return epWarnings;
                case DifferenceType.Info:
                    return epInfos;
                default:
                    // A DifferenceType other than Error, Warning or Info throws here, which stops
                    // RefreshData partway and leaves marks set for earlier entries.
                    throw new InvalidEnumArgumentException(nameof(differenceType), (int)differenceType,
                        typeof(DifferenceType));
            }
        }

        /// <summary>
        /// Keys are the bound property names prefixed with "kapitace.", e.g. "kapitace.ICP" gives
        /// txtICP; matching is exact and case-sensitive.
        /// </summary>
        private Control GetControl(string property) {
            switch (property) {
                case "kapitace.ICZ":
                    return txtICZ;
                case "kapitace.ICP":
                    return txtICP;
                case "kapitace.nazevSZZ":
                    return txtNazevSZZ;
                case "kapitace.zdravotniPojistovna_kod":
                    return txtKodZP;
                case "kapitace.odbornost_kod":
                    return txtOdbornost;
                case "kapitace.datumRegistrace":
                    return txtDatumReg;
                default:
                    return null;
            }
        }
    }
}
