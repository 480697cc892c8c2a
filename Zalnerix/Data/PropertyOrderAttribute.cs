using System;

namespace Zalnerix.Data
{
	/// <summary>
	/// Order of a property among the columns of a grid.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
