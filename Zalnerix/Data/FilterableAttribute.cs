using System;

namespace Zalnerix.Data
{
	/// <summary>
	/// Whether a filter may be set on a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class FilterableAttribute : Attribute
	{
		public FilterableAttribute(bool filterable)
		{
			Filterable = filterable;
		}

		public bool Filterable { get; private set; }
	}
}
