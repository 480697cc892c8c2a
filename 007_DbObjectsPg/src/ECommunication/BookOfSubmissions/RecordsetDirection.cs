using System;

namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Direction used in Search framework to fetch previous/next records.
	/// </summary>
	[Serializable]
    public enum RecordsetDirection
    {
        /// <summary>
        /// Used to obtain next records.
        /// </summary>
        Forward,
        /// <summary>
        /// Used to obtain previous records.
        /// </summary>
        Backward
    }
}
