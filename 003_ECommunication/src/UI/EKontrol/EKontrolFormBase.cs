/*
 * Base form for the eKontrol dialogs. It sets DPI auto-scaling, a default size and a default font.
 * It also moves startup work out of the load event: subclasses put their startup code in
 * AfterLoad, which does nothing by default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.EKontrol
{
    internal class EKontrolFormBase : BaseFormTemplate<EKontrolGuiParams>
    {
        public EKontrolFormBase()
            : base()
        {
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(290, 264);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FormBase";
            this.Text = "FormBase";
        }

        #region Overriden events
        [Obsolete("Do not override Onload, override AfterLoad instead.", true)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if ( !UIHelper.IsDesignMode( this ) ) {
                // BeginInvoke queues AfterLoad on the message queue, so it runs after OnLoad and
                // the load handling have finished rather than inside them. In the designer it is
                // never called.
                BeginInvoke( (MethodInvoker)AfterLoad );
            }
        }
        #endregion

        #region Virtual methods
        protected virtual void AfterLoad()
        {
        }
        #endregion
    }
}
