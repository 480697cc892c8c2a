/*
 * A dialog form that shows the detail of one eNeschopenka submission by hosting a single DetailCtn
 * control, which fills the client area. Callers pass a grid row to LoadData, and the form hands it
 * on to that child control. When the form is first shown, OnShown also forwards the shown event to
 * the child. Saving and restoring user preferences go through the base form, with logging around
 * each call, and any exception is logged and swallowed. Caption, header bitmap and footer are
 * fixed overrides that the graphic base form reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valvivex.eNeschopenka.Tools.UI;
using valvivex.eNeschopenka.Properties;
using valvivex.eNeschopenka.UI.Components;
using valvivex.eNeschopenka.Tools.UI.Common;
using valvivex.eneschopenka.logger;
using System.Reflection;

namespace valvivex.eNeschopenka.UI.Forms.NeschopenkaDetail
{
    public class DetailFrm : GraphicBaseFrm
    {
        /// <summary>
        /// The fixed window caption returned by the Caption override.
        /// </summary>
        private readonly string caption = "Detail podání eNeschopenky";

        #region Constructor / destructor

        /// <summary>
        /// DetailFrm C'tor
        /// </summary>
        public DetailFrm()
          : base(UIHelper.FormScalingFactor)
        {
            this.InitializeComponent();

            

        }  // DetailFrm

        #endregion // Constructor / destructor


        public override string Caption
        {
            get
            {
                return caption;
            }
        }

        /// <summary>
        /// Forwards the row to the hosted detail control, which does the actual loading. The null
        /// check turns this into a no-op after the public Dispose has cleared the field.
        /// </summary>
        public void LoadData(SeznamGridRecord rowData)
        {

            if (ctrNeschopenkaDetail != null)
            {
                ctrNeschopenkaDetail.LoadData(rowData);
            }
            
        }


        /// <summary>
        /// Provede uvolneni pouzite pameti.
        /// </summary>
        public void Dispose()
        {
            // Uvolni okno, ovladaci prvky a komponenty formulare.
            base.Dispose();

            // Clearing the field is what makes any later LoadData call skip the child control.
            ctrNeschopenkaDetail = null;

            // Nechame Garbage Collector ukliidit zatoulane objekty
            GC.SuppressFinalize(true);
            GC.Collect();
        }  // Dispose

        #region Event handlers

        /// <summary>
        /// Ziska bitmapu nasi hlavicky.
        /// </summary>
        public override Bitmap HeaderBitmap
        {
            get { return Resources.HeaderColor; }
        }

        /// <summary>
        /// Vraci popisek patičky formuláře.
        /// </summary>
        public override string Footer
        {
            get
            {
                return "";
            }
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The base handler runs first, then the child is notified. There is no null check
            // here, so this relies on the control still being present.
            ctrNeschopenkaDetail.OnShown();
        }

        #endregion // Event handlers

        #region Method handlers

        /// <summary>
        /// The base form builds the preference wrapper and this override persists it with Save. If
        /// the base call throws, the method returns null. If Save throws, the wrapper is still
        /// returned, though it was not saved. Either exception is only logged.
        /// </summary>
        protected override FormPreferencesWrapper SaveUserPreferences()
        {
            Logger.Method(MethodBase.GetCurrentMethod());

            FormPreferencesWrapper result = null;
            try
            {
                result = base.SaveUserPreferences();
                if (result!=null) result.Save();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
            }

            Logger.Result(MethodBase.GetCurrentMethod());
            return result;
        }

        /// <summary>
        /// Returns whatever the base form restored, or null if restoring threw an exception, which
        /// is logged and not rethrown.
        /// </summary>
        protected override FormPreferencesWrapper RestoreUserPreferences()
        {
            Logger.Method(MethodBase.GetCurrentMethod());

            FormPreferencesWrapper result = null;
            try
            {
                result = base.RestoreUserPreferences();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
            }

            Logger.Result(MethodBase.GetCurrentMethod());
            return result;
        }

        /// <summary>
        /// The designer components container is disposed only on an explicit dispose (disposing is
        /// true), before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion // Method handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrNeschopenkaDetail = new valvivex.eNeschopenka.UI.Forms.NeschopenkaDetail.DetailCtn();
            this.SuspendLayout();
            // 
            // pnlContainer
            //             
            this.pnlContainer.Location = new System.Drawing.Point(893, 487);
            this.pnlContainer.Size = new System.Drawing.Size(0, 0);
            this.pnlContainer.Visible = false;
            // 
            // ctrNeschopenkaDetail
            // 
            this.ctrNeschopenkaDetail.BackColor = System.Drawing.Color.White;
            this.ctrNeschopenkaDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrNeschopenkaDetail.Location = new System.Drawing.Point(0, 0);
            this.ctrNeschopenkaDetail.Name = "ctrNeschopenkaDetail";
            this.ctrNeschopenkaDetail.Size = new System.Drawing.Size(870, 552);
            this.ctrNeschopenkaDetail.TabIndex = 1;
            // 
            // NeschopenkaDetailFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;   
            this.ClientSize = new System.Drawing.Size(870, 552);
            this.Controls.Add(this.ctrNeschopenkaDetail);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpButtonVisible = true;
            this.MaximizeBox = false; 
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "NeschopenkaDetailFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "eNeschopenka";
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.ctrNeschopenkaDetail, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The only content control of the form, created in InitializeComponent and docked to fill
        /// the client area.
        /// </summary>
        private DetailCtn ctrNeschopenkaDetail;

        #endregion

    } // class DetailFrm
  
}  // namespace valvivex.eNeschopenka.UI.Forms.NeschopenkaDetail
