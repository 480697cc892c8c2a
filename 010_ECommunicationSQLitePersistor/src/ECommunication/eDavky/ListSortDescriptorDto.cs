using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
	/// <summary>
	/// Řazení seznamu podle vlastnosti (ListSortDescriptor).
	/// </summary>
	[DataContract]
	public class ListSortDescriptorDto
	{
		[DataMember]
		public System.ComponentModel.ListSortDirection SortDirection { get; set; }
		[DataMember]
		public string PropertyName { get; set; }
	}
}
