using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools;

namespace ECommunication
{
    /// <summary>
    /// Enumerates the available submission types.
    /// </summary>
    [ComVisible(true)]
    [Guid("70f2049b-5ab2-4e98-9114-d0ec96ddea93")]
    public enum SubmissionTypeEnum
    {
        /// <summary>
        /// Values are fixed explicitly because this enum is exposed to COM clients, which store and
        /// compare the integers.
        /// </summary>
        RegistrationCards = 0,
        HealthCareBilling = 1,
        B2BCertificateRegistration = 2,
        PZPCertificateRegistration = 3,
        KDavkaFile = 4
    }

    /// <summary>
    /// Enumerates the available filtering options for the submissions types.
    /// Used when retrieving records for the book of submissions.
    /// </summary>
    [ComVisible(true)]
    [Guid("7F3B71C2-425C-4247-A04A-E2D40DFBD79E")]
    public enum SubmissionTypeFilterEnum
    {
        /// <summary>
        /// Mirrors SubmissionTypeEnum value for value, with NONE = -1 added to mean no type
        /// restriction; keep both enums in step.
        /// </summary>
        NONE = -1,
        RegistrationCards = 0,
        HealthCareBilling = 1,
        B2BCertificateRegistration = 2,
        PZPCertificateRegistration = 3,
        KDavkaFile = 4
    }
}
