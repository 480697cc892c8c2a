using System;
using System.Net;
using System.Windows.Forms;

namespace ECommunication.EKontrol
{
    /// <summary>
    /// Provides network credentials, prompting the user when needed.
    /// </summary>
    public interface ICredentialsProvider : ICredentials, ICredentialsByHost
    {
        /// <summary>
        /// Prompts the user for a credential.
        /// </summary>
        /// <param name="dlgOwner">The owner of the dialog.</param>
        /// <param name="failedCredential">The credential that failed.</param>
        /// <param name="host">The host the credential is for.</param>
        /// <returns>The credential entered by the user.</returns>
        NetworkCredential PromptForCredential(IWin32Window dlgOwner, NetworkCredential failedCredential, string host);

        /// <summary>
        /// Saves a credential.
        /// </summary>
        /// <param name="credential">The credential.</param>
        /// <param name="uri">The uri the credential is for.</param>
        /// <param name="authScheme">The authentication scheme.</param>
        void SaveCredential(NetworkCredential credential, Uri uri, string authScheme);
    }
}
