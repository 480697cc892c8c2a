using System;

namespace Zalnerix
{
	/// <summary>
	/// An error meant for the user: its message is shown as it is.
	/// </summary>
	[Serializable]
	public class UserException : Exception
	{
		public UserException(string message) : base(message)
		{
		}

		public UserException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
