using System;
using System.Runtime.InteropServices;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
    /// <summary>
    /// Represents type of a submission.
    /// </summary>
    [ComVisible(true), Guid("70f2049b-5ab2-4e98-9114-d0ec96ddea93")]
    public enum SubmissionTypeEnum
    {
        /// <summary>
        /// Registration cards.
        /// </summary>
        RegistrationCards = 0,
        /// <summary>
        /// Health care billing.
        /// </summary>
        HealthCareBilling,
        /// <summary>
        /// B2B - Submittion of certificate to register.
        /// </summary>
        B2BCertificateRegistration,
        /// <summary>
        /// PZP - Submittion of certificate to register.
        /// </summary>
        PZPCertificateRegistration
    }

}
