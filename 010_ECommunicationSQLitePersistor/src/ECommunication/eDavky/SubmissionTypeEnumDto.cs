using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
	/// <summary>
	/// Typ podání jako referenční hodnota výběru (číselná hodnota SubmissionTypeEnum).
	/// </summary>
	[DataContract]
	public class SubmissionTypeEnumDto
	{
		[DataMember]
		public int Value { get; set; }
	}
}
