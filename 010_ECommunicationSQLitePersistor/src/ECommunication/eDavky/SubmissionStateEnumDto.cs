using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
	/// <summary>
	/// Stav podání jako referenční hodnota výběru (číselná hodnota SubmissionStateEnum).
	/// </summary>
	[DataContract]
	public class SubmissionStateEnumDto
	{
		[DataMember]
		public int Value { get; set; }
	}
}
