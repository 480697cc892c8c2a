using System.Collections;
using System.ComponentModel;

namespace Zalnerix.Collections
{
	/// <summary>
	/// Compares objects by the value of one property.
	/// </summary>
	public class PropertyComparer : IComparer
	{
		private readonly PropertyDescriptor property;

		public PropertyComparer(PropertyDescriptor property)
		{
			this.property = property;
		}

		public int Compare(object x, object y)
		{
			return Comparer.Default.Compare(property.GetValue(x), property.GetValue(y));
		}
	}
}
