using System;
using System.Runtime.InteropServices;
namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Holds data about a message related to the parent BookOfSubmissionsRecordInfo.
	/// </summary>
    [ComVisible(true), Guid("24E96438-B70B-4EEB-93DD-56457AC9E31D")]    
    public interface IMessageInfo
    {

        /// <summary>
        /// True when message was read.
        /// </summary>
        Boolean IsRead { get; }

        /// <summary>
        /// The unique message ID.
        /// </summary>
        string MessageID { get; }
    }
}
