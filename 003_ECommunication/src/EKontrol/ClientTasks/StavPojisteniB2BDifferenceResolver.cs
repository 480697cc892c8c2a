using System.Windows.Forms;
using ECommunication.EKontrol.AIS;
using ECommunicationServer.Services.StavPojisteniWebReference;

namespace ECommunication.EKontrol.ClientTasks
{
    /// <summary>
    /// Shows the difference resolution dialog.
    /// </summary>
    /// <param name="dlgOwner">The owner of the dialog.</param>
    /// <param name="b2bData">B2B registration data returned from the server.</param>
    /// <returns>The resolved data accepted by the user.</returns>
    public delegate stavPojisteniAIS StavPojisteniB2BDifferenceResolver(IWin32Window dlgOwner,
        stavPojisteniB2BOdpovedStavPojisteni b2bData);
}
