using System;
using System.Runtime.InteropServices;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
	/// <summary>
	/// Summary description for SubmissionTypeFilterEnum.
	/// </summary>
	[ComVisible(true), Guid("7F3B71C2-425C-4247-A04A-E2D40DFBD79E")]
	public enum SubmissionTypeFilterEnum
	{
		/// <summary>
		/// Empty value.
		/// </summary>
		NONE = -1,
		/// <summary>
		/// Registration cards.
		/// </summary>
		RegistrationCards = 0,
		/// <summary>
		/// Health care billing - paper form.
		/// </summary>
		HealthCareBilling,
		/// <summary>
		/// B2B - Submittion of certificate to register.
		/// </summary>
		B2BCertificateRegistration,
		/// <summary>
		/// PZP - Submittion of certificate to register.
		/// </summary>
		PZPCertificateRegistration,
		/// <summary>
		/// Health care billing - K-Davka file.
		/// </summary>
		KDavkaFile
	}
}
