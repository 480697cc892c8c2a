/*
 * Shows a vertical list of step names, each as a TaskStatusCtr row marked completed, running or
 * waiting relative to CurrentStepNumber. Every change to Steps raises ListChanged, and the
 * constructor subscribes to it so that FillControls rebuilds all rows. Setting CurrentStepNumber
 * only updates the states of the existing rows. Because the rows are added in reverse order,
 * Controls[i] holds step Count - 1 - i, and RefreshCurrentStep undoes that mapping.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ECommunication.UI
{
    internal class TaskListCtr : UserControl
    {
        private int _currentStepNumber;

        private IContainer components = null;

    	/// <summary>
        /// Seznam všech úloh.
        /// </summary>
        private StepsCollection _steps = new StepsCollection();

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public TaskListCtr()
        {
            this.InitializeComponent();

            this.TabStop = false;
            // Each Add, Insert, Remove, Set or Clear on Steps rebuilds every row, so adding n
            // steps one at a time rebuilds the list n times.
            this._steps.ListChanged += (sender, e) => this.FillControls();
        }
        /// <summary>
        /// Overridnutá vlastnost na false
        /// </summary>
        [Description("Indicates whether the user can use the TAB key to give focus to the control.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        [DispId(-516)]
        public new bool TabStop
        {
            // Redeclared only to give TabStop a default of false and the matching attributes; get
            // and set pass straight through to the base.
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
        /// Seznam úloh - je nahrazen systémem.
        /// </summary>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Data")]
        [Localizable(true)]
        public StepsCollection Steps
        {
            get
            {
                return this._steps;
            }
        }

        /// <summary>
        /// Vlastnost představující aktuální číslo úlohy.
        /// </summary>
        [Category("Data")]
        [Localizable(true)]
        public int CurrentStepNumber
        {
            get
            {
                return this._currentStepNumber;
            }
            set
            {
                // Any value is accepted. A value at or above the step count marks all rows
                // completed, and a negative value marks them all waiting.
                this._currentStepNumber = value;
                this.RefreshCurrentStep();
            }
        }


        #region Helper Methods
        private void FillControls()
        {
            TaskStatusCtr tsCtr;

            // Removes and disposes every child from the end, so the remaining indices stay valid
            // during the loop.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                Control ctr = this.Controls[i];

                this.Controls.RemoveAt(i);
                ctr.Dispose();
            }

            // The last control added with DockStyle.Top ends up on top, so adding steps from last
            // to first puts step 0 at the top.
            for (int i = this.Steps.Count - 1; i >= 0; i--)
            {
                tsCtr = new TaskStatusCtr();

                tsCtr.Dock = DockStyle.Top;
                tsCtr.Height = 20;
                tsCtr.Text = this.Steps[i];

                this.Controls.Add(tsCtr);
            }

            // New rows need their status set straight away, because only CurrentStepNumber changes
            // refresh it otherwise.
            this.RefreshCurrentStep();
        }

        private void RefreshCurrentStep()
        {
            TaskStatusCtr tsCtr;
            int realIndex;

            int controlsCount = this.Controls.Count;
            for (int i = 0; i < controlsCount; i++)
            {
                // The cast relies on FillControls having left only TaskStatusCtr rows as children.
                tsCtr = (TaskStatusCtr)this.Controls[i];
                realIndex = controlsCount - i - 1;

                // For example, with four steps and CurrentStepNumber 2, steps 0 and 1 are
                // completed, step 2 is running and step 3 is waiting.
                if (realIndex < this.CurrentStepNumber)
                    tsCtr.TaskStatus = TaskStatusEnum.COMPLETED;
                else if (realIndex == this.CurrentStepNumber)
                    tsCtr.TaskStatus = TaskStatusEnum.RUNNING;
                else
                    tsCtr.TaskStatus = TaskStatusEnum.WAITING;
            }
        }

        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "TaskListCtr";
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Zapouzdřuje seznam názvů úloh, které je třeba vykonat
    /// </summary>
    internal class StepsCollection : Collection<string>
    {
    	public event ListChangedEventHandler ListChanged;
    	
        #region Overriden methods
        protected override void ClearItems()
        {
            base.ClearItems();

            // A clear raises Reset with index 0. TaskListCtr ignores the event type and rebuilds
            // in every case.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        protected override void InsertItem(int index, string item)
        {
            base.InsertItem(index, item);

            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);

            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void SetItem(int index, string item)
        {
            base.SetItem(index, item);

            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (ListChanged != null)
                ListChanged(this, e);
        }
        #endregion
    }
}
