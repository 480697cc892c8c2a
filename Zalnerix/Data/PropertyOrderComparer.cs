using System.Collections;
using System.ComponentModel;

namespace Zalnerix.Data
{
	/// <summary>
	/// Orders property descriptors by their <see cref="PropertyOrderAttribute"/>; those without one
	/// come last, then by name.
	/// </summary>
	public class PropertyOrderComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			PropertyDescriptor a = (PropertyDescriptor)x;
			PropertyDescriptor b = (PropertyDescriptor)y;
			int res = Order(a).CompareTo(Order(b));
			return res != 0 ? res : string.Compare(a.Name, b.Name, System.StringComparison.Ordinal);
		}

		private static int Order(PropertyDescriptor pd)
		{
			PropertyOrderAttribute att = (PropertyOrderAttribute)pd.Attributes[typeof(PropertyOrderAttribute)];
			return att != null ? att.Order : int.MaxValue;
		}
	}
}
