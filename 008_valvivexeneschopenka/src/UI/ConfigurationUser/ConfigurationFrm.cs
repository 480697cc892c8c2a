/*
 * Dialog form wrapping a single docked configuration control. It carries the user properties and
 * the ConfUser instance and hands each one to that control as soon as it is assigned.
 * ConfUser.ShowConfiguration sets both before showing the dialog.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.Properties;
using VALVIVEX.Tools.Certificates;
using valvivex.lib.Certificates;
using valvivex.eneschopenka.Tools.UI;
using valvivex.eneschopenka.Tools.UI.Common;

namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    [ExcludeFromCodeCoverage()]
    public partial class ConfigurationFrm : GraphicBaseFrm
    {
        private UserProperties userProperties;
        private ConfUser confUser;

        /// <summary>
        /// Empty unless the constructor gets a non-empty caption.
        /// </summary>
        private string caption = "";
        public override string Caption
        {
            get { return caption; }
        }
        public override Bitmap HeaderBitmap
        {
            get { return Resources.HeaderColor; }
        }
        public override string Footer
        {
            get { return ""; }
        }

        public ConfigurationFrm(string caption) :
            base(UIHelper.FormScalingFactor)
        {
            if (!string.IsNullOrEmpty(caption))
            {
                this.caption = caption;
            }
            InitializeComponent();
        }

        /// <summary>
        /// The setter forwards to ctrConfig, which InitializeComponent creates in the constructor,
        /// so assignment works once the constructor has run.
        /// </summary>
        internal UserProperties UserProperties
        {
            get { return userProperties; }
            set 
            { 
                userProperties = value;
                ctrConfig.UserProperties = userProperties;
            }
        }

        /// <summary>
        /// Same forwarding as UserProperties. ConfUser is a class, so the control gets the same
        /// object that ShowConfiguration later saves, not a copy.
        /// </summary>
        internal ConfUser ConfUser
        {
            get { return confUser; }
            set
            {
                confUser = value;
                ctrConfig.ConfUser = confUser;
            }
        }

        #region * System.Windows.Forms.Form *
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
