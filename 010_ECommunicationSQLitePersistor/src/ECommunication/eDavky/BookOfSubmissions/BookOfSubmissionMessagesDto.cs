/*
 * Carries an insurer's messages for one submission; Count is computed rather than serialized and
 * is 0 when the array is null.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
	/// <summary>
	/// Zprávy pojišťovny k podání.
	/// </summary>
	[DataContract]
	public class BookOfSubmissionMessagesDto
	{
		[DataMember]
		public MessageInfoDto[] MessageInfos { get; set; }

		public int Count
		{
			get { return MessageInfos == null ? 0 : MessageInfos.Length; }
		}
	}
}
