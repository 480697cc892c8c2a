/*
 * Base form that sets DPI-based scaling and a default size and font. Outside the designer, it runs
 * the AfterLoad hook once loading has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.UI;

namespace ECommunication.UI
{
    /// <summary>
    /// Base form.
    /// </summary>
    internal class FormBase: BaseFormTemplate<ECommunicationGuiParams>
    {
        public FormBase() : base()
        {
            // Dimensions of 120 with Dpi mode mean the layout is scaled relative to a 120 DPI
            // screen.
            this.AutoScaleDimensions = new System.Drawing.SizeF( 120F, 120F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size( 290, 264 );
            this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 238 ) ) );
            this.Name = "FormBase";
            this.Text = "FormBase";
        }

        /// <summary>
        /// OnLoad Invokes AfterLoad. Do not oveerride.
        /// </summary>
        [Obsolete("Do not override Onload, override AfterLoad instead.",true)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!UIHelper.IsDesignMode(this))
            {
                // BeginInvoke queues AfterLoad on the UI thread, so it runs after OnLoad and the
                // Load event handlers have returned.
                this.BeginInvoke(new MethodInvoker(AfterLoad));
            }
        }

        /// <summary>
        /// Method run after loading the form.
        /// </summary>
        protected virtual void AfterLoad() {;}
    }
}
