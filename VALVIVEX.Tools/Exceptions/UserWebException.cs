/*
 * Wraps a network failure as a user-facing exception while keeping its WebExceptionStatus, which
 * comes either from the inner WebException or is passed in directly. The status is serialized as
 * an int under "Status" and cast back by the protected constructor.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace VALVIVEX.Tools.Exceptions
{
	/// <summary>
	/// Chyba spojeni se serverem pro uzivatele; Status nese stav puvodni WebException.
	/// </summary>
	[Serializable]
	public class UserWebException : UserException
	{
		public UserWebException(string message, WebException innerException)
			: base(message, innerException)
		{
			// A null inner exception yields UnknownError instead of failing on the Status access.
			Status = innerException == null ? WebExceptionStatus.UnknownError : innerException.Status;
		}

		public UserWebException(string message, WebExceptionStatus status)
			: base(message)
		{
			Status = status;
		}

		protected UserWebException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Status = (WebExceptionStatus)info.GetInt32("Status");
		}

		public WebExceptionStatus Status { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Status", (int)Status);
		}
	}
}
