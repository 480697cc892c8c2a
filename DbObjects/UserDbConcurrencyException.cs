using System;

namespace DbObjects
{
	/// <summary>
	/// The record was changed by someone else since it was read.
	/// </summary>
	[Serializable]
	public class UserDbConcurrencyException : Zalnerix.UserException
	{
		public UserDbConcurrencyException() : base("The record was changed by another user.")
		{
		}
	}
}
