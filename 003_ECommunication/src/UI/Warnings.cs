using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Kontejner pro varovné zprávy, které zobrazuje uživateli.
    /// </summary>
    internal partial class Warnings : UserControl
    {
        #region Fields

        /// <summary>
        /// Maps each warning type to the texts already shown for it; the inner dictionary works as
        /// a set, each text being its own key and value.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> warnings = new Dictionary<string, Dictionary<string, string>>();

        #endregion

        #region Constructors and destructors

        public Warnings()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Odstraní všechna varování z dialogu.
        /// </summary>
        public void ClearAllWarnings()
        {
            SuspendLayout();

            //odstranění starých varování
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                // Walks backwards so RemoveAt does not shift indexes still to visit; removed
                // controls are disposed because removal alone does not free them.
                var ctr = Controls[i];
                Controls.RemoveAt(i);
                ctr.Dispose();
            }

            warnings.Clear();
            ResumeLayout(true);
        }

        /// <summary>
        /// Odstraní všechna varování zadaného typu z dialogu.
        /// </summary>
        /// <param name="warningType">Typ varování.</param>
        public void ClearWarningsOfType(string warningType)
        {
            SuspendLayout();

            //odstranění starých varování zadaného typu
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                WarningViewer viewer = Controls[i] as WarningViewer;
                if (viewer.WarningType == warningType)
                {
                    Controls.RemoveAt(i);
                    viewer.Dispose();
                }
            }

            // The type entry stays but is emptied, so the same texts can be added again.
            if (warnings.ContainsKey(warningType))
                warnings[warningType].Clear();
            ResumeLayout(true);
        }

        /// <summary>
        /// Přidá do dialogu nové varování, pokud v něm ještě není varování se stejným typem a textem.
        /// </summary>
        /// <param name="warningType">Typ varování</param>
        /// <param name="warningText">Text varování</param>
        /// <param name="warningHelpParam">Parametr pro zobrazení online nápovědy</param>
        public void AddWarning(string warningType, string warningText, string warningHelpParam)
        {
            // Empty strings are rejected as well as null.
            if (string.IsNullOrEmpty(warningType))
                throw new ArgumentNullException("warningType");

            if (string.IsNullOrEmpty(warningText))
                throw new ArgumentNullException("warningText");

            //---- přidání do seznamu již zobrazených varování
            if (!warnings.ContainsKey(warningType))
                warnings[warningType] = new Dictionary<string, string>();

            // A text already shown for the same type is ignored; the comparison is ordinal and
            // case-sensitive.
            if (!warnings[warningType].ContainsKey(warningText))
            {
                WarningViewer viewer = new WarningViewer();
                viewer.SetWarning(warningType, warningText, warningHelpParam);

                viewer.Dock = DockStyle.Top;
                Controls.Add(viewer);
                warnings[warningType][warningText] = warningText;
            }
        }
        #endregion
    }
}
