/*
 * Error codes returned to the host, sharing 10300, 10304 and 11003 with CsszErrors.
 */
namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Chybové kódy vracené hostiteli (popis viz CsszException.CodeToDescription)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ECsszErrorCode
    {
        AppError_UnknownError = 10300,
        AppErrorFailInitialized = 11006,
        VALVIVEXCommunicationFailed = 10304,
        AppSetIsNotValid = 11002,
        AppUserXmlIsNotValid = 11003,
        AppFailLogin_UserId = 11007,
        /// <summary>
        /// Same value as AppError_UnknownError, so the two names compare equal.
        /// </summary>
        AppFailSystem = 10300
    }
}
