/*
 * Hosts CtrUserFilterCPN in a dialog with a header bitmap and a caption. Its internal properties
 * pass values straight through to the control, so the caller sets them before showing the dialog
 * and reads them after.
 */
using System.Drawing;
using valvivex.eneschopenka.Properties;
using valvivex.eneschopenka.Tools.UI.Common;

namespace valvivex.eneschopenka.UI.Sklad {
    public partial class UserFilterCPNFrm : GraphicBaseFrm {
        string caption = "Omezení";
        /// <summary>
        /// A null or empty caption keeps the default "Omezení".
        /// </summary>
        public UserFilterCPNFrm(string caption) : base(UIHelper.FormScalingFactor) {
            if (!string.IsNullOrEmpty(caption))
                this.caption = caption;
            InitializeComponent();
        }

        #region properties
        public override string Caption {
            get { return caption; }
        }

        public override Bitmap HeaderBitmap {
            get { return Resources.HeaderColor; }
        }

        public override string Footer {
            get { return ""; }
        }
        #endregion

        #region internal properties

        /// <summary>
        /// Setting this also switches the radio buttons and enables the matching text boxes in the
        /// control.
        /// </summary>
        internal FiltrTypCislaPN CisloPNTyp {
            get { return ctrUserFilterCPN.CisloPNTyp; }
            set { ctrUserFilterCPN.CisloPNTyp = value; }
        }

        internal string CisloPNcpn {
            get { return ctrUserFilterCPN.CisloPNcpn; }
            set { ctrUserFilterCPN.CisloPNcpn = value; }
        }

        /// <summary>
        /// Maps to the lower-case cisloPNepn1 member of the control.
        /// </summary>
        internal string CisloPNepn1 {
            get { return ctrUserFilterCPN.cisloPNepn1; }
            set {
				ctrUserFilterCPN.cisloPNepn1 = value;
			}
        }

        internal string CisloPNepn2 {
            get { return ctrUserFilterCPN.cisloPNepn2; }
            set {
				ctrUserFilterCPN.cisloPNepn2 = value;
			}
        }

        #endregion
    }
}
