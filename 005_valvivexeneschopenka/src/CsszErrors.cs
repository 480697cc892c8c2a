/*
 * Numeric error codes for this module, listed out of numeric order. Some values match codes in the
 * module's other enums: 10300 and 10304 also appear in ECsszErrorCode, and 11003 also appears as
 * CsszErrId.Zakaznik and ECsszErrorCode.AppUserXmlIsNotValid.
 */
namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Chybové kódy modulu (popis viz CsszException.CodeToDescription)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CsszErrors
    {
        Unknown = 10300,
        VALVIVEXCommunicationFailed = 10304,
        AppCsszError = 10352,
        CsszNeplatneIcpe = 10353,
        AppErrorNenalezenZadnyZaznam = 10012,
        AppErrorChybaOvereniCertifikatu = 10014,
        AppErrorReadJson = 10017,
        AppErrorBuildXmlResponse = 10019,
        AppErrorMissingIcpe = 10020,
        AppErrorResponseIsEmpty = 10021,
        AppErrorXmlReader = 10022,
        AppErrorFile = 10023,
        AppErrorStorno = 10028,
        AppErrorXmlBuilder = 11001,
        /// <summary>
        /// Same number as CsszErrId.Zakaznik, so the two compare equal once cast to int.
        /// </summary>
        AppErrorSpecifikaceVPopisu = 11003,
        AppInfoNoSelectFileRead = 12002
    }
}
