using System.Windows.Forms;
using ECommunication.EKontrol.AIS;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunication.EKontrol.ClientTasks
{
    /// <summary>
    /// Shows the difference resolution dialog.
    /// </summary>
    /// <param name="dlgOwner">The owner of the dialog.</param>
    /// <param name="b2bData">B2B registration data returned from the server.</param>
    /// <returns>The resolved data accepted by the user.</returns>
    public delegate registracePZSAIS RegistracePojistencePZSB2BDifferenceResolver(IWin32Window dlgOwner,
        polozkaOdbornostiTyp b2bData);
}
