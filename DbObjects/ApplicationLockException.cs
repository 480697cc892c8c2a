using System;

namespace DbObjects
{
	/// <summary>
	/// An application lock failed with the given result code.
	/// </summary>
	[Serializable]
	public class ApplicationLockException : Exception
	{
		public ApplicationLockException(int result) : base("Application lock failed: " + result)
		{
			Result = result;
		}

		public int Result { get; private set; }
	}
}
