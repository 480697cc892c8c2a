using System.Windows.Forms;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Mřížka oken eKontroly.
    /// </summary>
    internal class EKontrolGrid : DataGridView
    {
        /// <summary>Index aktuálního řádku, -1 bez výběru.</summary>
        public int CurrentRowIndex
        {
            get { return CurrentRow == null ? -1 : CurrentRow.Index; }
        }
    }
}
