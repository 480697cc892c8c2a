using System;

namespace DbObjects
{
	/// <summary>
	/// The record was deleted by someone else since it was read.
	/// </summary>
	[Serializable]
	public class UserDbRecordDeletedException : Zalnerix.UserException
	{
		public UserDbRecordDeletedException() : base("The record was deleted by another user.")
		{
		}
	}
}
