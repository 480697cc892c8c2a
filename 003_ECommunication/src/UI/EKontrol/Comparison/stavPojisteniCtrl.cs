/*
 * Shows one patient's insurance-status comparison: the header text boxes and both child controls
 * are filled from the assigned task, with program data on the left and the portal response on the
 * right. Clicking the hyperlink in the left control runs the task's resolver, stores its result,
 * recomputes the differences and redraws everything.
 */
using VALVIVEX.Tools.UI.Common;
using ECommunication.EKontrol.AIS;
using ECommunication.EKontrol.ClientTasks;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol.Comparison
{
  internal partial class stavPojisteniCtrl : UserControl
    {
        /// <summary>
        /// Holds the task being shown; when it is null every field is cleared.
        /// </summary>
        private stavPojisteniB2BClientTask _task;


    public stavPojisteniCtrl()
    {
      InitializeComponent();
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public stavPojisteniB2BClientTask Task
    {
      get { return this._task; }
      set
      {
        // Setting the property redraws at once, so assigning the same task again also refreshes
        // the view.
        this._task = value;
        this.RefreshData();
      }
    }

    private void RefreshData()
    {
      if (this.Task != null)
      {
        this.txtCisloPojistence.Text = this.Task.CisloPojistence;
        this.txtKDatu.Text = this.Task.KDatu.ToShortDateString();
        this.txtCeleJmenoPojistence.Text = this.Task.CeleJmenoPojistence;
        this.ctrlAIS.AisData = this.Task.AISData;
        this.ctrlAIS.Differences = this.Task.Differences;
        // The hyperlink appears only when a resolver exists, and the click handler calls that
        // resolver without a null check.
        this.ctrlAIS.HyperlinkVisible = this.Task.DifferenceResolver != null;
        this.ctrlB2B.SetResponse(this.Task.B2BData, this.Task.Error);
      }
      else
      {
        this.txtCisloPojistence.Text = string.Empty;
        this.txtKDatu.Text = string.Empty;
        this.txtCeleJmenoPojistence.Text = string.Empty;
        this.ctrlAIS.AisData = null;
        this.ctrlAIS.Differences = null;
        this.ctrlAIS.HyperlinkVisible = false;
        this.ctrlB2B.SetResponse(null, null);
      }
    }

    private void ctrlAIS_HyperlinkClicked(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // The resolver receives the portal's status, or null when there is no portal response; a
        // null result leaves the view unchanged.
        stavPojisteniAIS stavPojisteni = this.Task.DifferenceResolver(this, this.Task.B2BData?.stavPojisteni);
        if (stavPojisteni != null)
        {
          this.Task.AISData = stavPojisteni;
          // Differences are recomputed only when portal data exists; otherwise the earlier
          // differences stay.
          if (this.Task.B2BData?.stavPojisteni != null)
            this.Task.Differences = Comparer.Compare(stavPojisteni, this.Task.B2BData.stavPojisteni);
          this.RefreshData();
        }
      }
      catch (Exception ex)
      {
        BaseFormTemplate<EKontrolGuiParams>.ShowError(this, ex);
      }
      // Reached after success or after a reported error, because the catch handles every
      // exception.
      Cursor.Current = Cursors.Default;
    }
  }
}
