/*
 * A status row for one task: the task name in a label, with a narrow marker panel on its left.
 * Setting TaskStatus changes the name colour and which marker is shown. A disabled, checked
 * checkbox appears for COMPLETED, a ">" label for RUNNING, and no marker otherwise. The control
 * stays out of tab order by default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ECommunication.UI
{
    internal partial class TaskStatusCtr : UserControl
    {
        /// <summary>
        /// COMPLETED and WAITING share the same blue, so only the checkbox tells them apart. IGNORE
        /// is the only state drawn in grey.
        /// </summary>
        private static readonly Color IgnoreForeColor = Color.FromArgb(148, 148, 148);
        private static readonly Color CompletedForeColor = Color.FromArgb(0, 64, 160);
        private static readonly Color WaitingForeColor = Color.FromArgb(0, 64, 160);
        private static readonly Color RunningForeColor = Color.Yellow;

        private TaskStatusEnum _taskStatus;

        public TaskStatusCtr()
        {
            InitializeComponent();

            TabStop = false;
        }

        [DefaultValue(TaskStatusEnum.WAITING)]
        public TaskStatusEnum TaskStatus
        {
            get
            {
                return _taskStatus;
            }
            set
            {
                // The visuals change only on a real change of value. Until the first such change,
                // the control shows the designer state: both markers hidden and blue text.
                if (TaskStatus != value)
                {
                    _taskStatus = value;
                    SetTaskStatus(value);
                }
            }
        }

        private void SetTaskStatus(TaskStatusEnum value)
        {
            switch (value)
            {
                case (TaskStatusEnum.COMPLETED):
                    labTaskName.ForeColor = CompletedForeColor;

                    // The marker is centred in the image panel. Example: a panel of 18×35 and a
                    // checkbox of 12×11 give ((18−12)/2, (35−11)/2) = (3, 12). The ">" label of
                    // 13×13 gives (2, 11).
                    this.chb.Location = new Point(
                        (this.pnlImage.Width - this.chb.Width) / 2,
                        (this.pnlImage.Height - this.chb.Height) / 2);
                    this.chb.Visible = true;
                    this.lab.Visible = false;
                    break;
                case (TaskStatusEnum.RUNNING):
                    labTaskName.ForeColor = RunningForeColor;

                    this.chb.Visible = false;
                    this.lab.Location = new Point(
                        (this.pnlImage.Width - this.lab.Width) / 2,
                        (this.pnlImage.Height - this.lab.Height) / 2);
                    this.lab.Visible = true;

                    break;
                case (TaskStatusEnum.WAITING):
                    labTaskName.ForeColor = WaitingForeColor;
                    this.chb.Visible = false;
                    this.lab.Visible = false;
                    break;
                case (TaskStatusEnum.IGNORE):
                    labTaskName.ForeColor = IgnoreForeColor;
                    this.chb.Visible = false;
                    this.lab.Visible = false;
                    break;
                // Any enum value not listed above throws instead of leaving the previous look.
                default:
                    throw new NotImplementedException(string.Format("TaskStatusEnum='{0}'", value.ToString()));
            }
        }

        /// <summary>
        /// TabStop is redeclared only to change its DefaultValue to false, matching the
        /// constructor, so the designer does not write false to code.
        /// </summary>
        [Description("Indicates whether the user can use the TAB key to give focus to the control.")]
        [Category("Behavior")]
        [DispId(-516)]
        [DefaultValue(false)]
        public new bool TabStop 
        { 
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }
        
        /// <summary>
        /// Text is stored in the name label, not in the UserControl itself. It is marked Browsable
        /// and Visible so the designer shows and saves it.
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return this.labTaskName.Text;
            }
            set
            {
                this.labTaskName.Text = value;
            }
        }
    }
}
