using System;
using System.Collections;

namespace Zalnerix.Collections
{
	/// <summary>
	/// Sorts keeping equal items in their order (insertion sort).
	/// </summary>
	public static class StableSort
	{
		public static void Sort(Array items, IComparer comparer)
		{
			for (int i = 1; i < items.Length; i++)
			{
				object item = items.GetValue(i);
				int j = i - 1;
				while (j >= 0 && comparer.Compare(items.GetValue(j), item) > 0)
				{
					items.SetValue(items.GetValue(j), j + 1);
					j--;
				}
				items.SetValue(item, j + 1);
			}
		}
	}
}
