using System.Windows.Forms;
using InformationMessageBox = ECommunication.UI.InformationMessageBox;

namespace valvivex.eneschopenka.UI.InformationmessageBox
{
    /// <summary>
    /// Upozornění po výběru nového certifikátu: ČSSZ přijme podání podepsané jen certifikátem, který u ní lékař nahlásil.
    /// </summary>
    internal static class InformationMessageBoxCert
    {
        internal static DialogResult ShowModal(IWin32Window owner)
        {
            return InformationMessageBox.ShowModal(owner,
                "Vybraný certifikát je třeba nahlásit ČSSZ (registrace certifikátu pro podání eNeschopenek). " +
                "Neschopenky podepsané nenahlášeným certifikátem ČSSZ odmítne.",
                "Certifikát pro podání na ČSSZ");
        }
    }
}
