/*
 * Dialog form that hosts one docked control and passes a branch code straight through to it.
 * Beyond that, the form only adds a caption, a header image and the saving and restoring of user
 * preferences. Preferences are layered: the base form builds the wrapper first, then the hosted
 * control writes or reads its own entries in that same wrapper. Only the save path persists the
 * wrapper afterwards. Failures in either path are traced and swallowed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using valvivex.eneschopenka.Properties;
using valvivex.eneschopenka.Tools.UI;
using valvivex.eneschopenka.Tools.UI.Common;

namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    [ExcludeFromCodeCoverage()]
    public partial class CiselnikOkresuFrm : GraphicBaseFrm
    {

        /// <summary>
        /// Stays empty unless the constructor gets a non-empty caption, so Caption never returns
        /// null.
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

        public CiselnikOkresuFrm(string caption) :
            base(UIHelper.FormScalingFactor)
        {
            if (!string.IsNullOrEmpty(caption))
            {
                this.caption = caption;
            }
            InitializeComponent();
        }

        // --------------------------------------------------------------------------------
        public string PobockaCsszKod
        {
            // Reads and writes go straight to the hosted control, which InitializeComponent
            // creates in the constructor, so the value lives only in that control.
            get { return ctrCiselnikOkresu.PobockaCsszKod; }
            set { ctrCiselnikOkresu.PobockaCsszKod = value; }
        }

        // --------------------------------------------------------------------------------
        protected override FormPreferencesWrapper SaveUserPreferences()
        {
            TraceHelper.WriteLine(this, "+", "SaveUserPreferences");

            FormPreferencesWrapper retVal = null;

            try
            {
                // The base wrapper must exist before the control can add its entries. A null
                // result skips both the control step and Save, and null is returned.
                retVal = base.SaveUserPreferences();

                if (retVal != null)
                {
                    ctrCiselnikOkresu.SaveUserPreferences(retVal);
                    // Saved once, after the control has added its entries, so the base and control
                    // entries are persisted together.
                    retVal.Save();
                }
            }
            catch (Exception e)
            {
                // The exception is only traced. The caller then gets whatever retVal held at that
                // point, which may be an unsaved wrapper or null.
                TraceHelper.WriteLine(this, "x", "SaveUserPreferences", e);
            }

            TraceHelper.WriteLine(this, "-", "SaveUserPreferences");

            return retVal;
        }

        // --------------------------------------------------------------------------------
        protected override FormPreferencesWrapper RestoreUserPreferences()
        {
            TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");

            FormPreferencesWrapper retVal = null;

            try
            {
                retVal = base.RestoreUserPreferences();

                if (retVal != null)
                {
                    // Unlike the save path, nothing is persisted here; the control only reads from
                    // the wrapper the base produced.
                    ctrCiselnikOkresu.RestoreUserPreferences(retVal);
                }
            }
            catch (Exception e)
            {
                TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", e);
            }

            TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");

            return retVal;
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
