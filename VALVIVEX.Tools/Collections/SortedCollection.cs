/*
 * A BindingList that sorts itself by a property when a bound grid asks for it through the Core
 * overrides. ApplySortCore rewrites the inner Items directly, which raises no per-item events, and
 * then raises a single Reset so the grid redraws. RemoveSortCore only clears the sort marker, so
 * the items keep their sorted order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALVIVEX.Tools.Collections
{
	/// <summary>
	/// Seznam pro mrizky, ktery se umi radit podle vlastnosti (klik na zahlavi sloupce).
	/// Razeni je stabilni; null je mensi nez hodnota.
	/// </summary>
	[Serializable]
	public class SortedCollection<T> : BindingList<T>
	{
		/// <summary>
		/// Not serialized, so a deserialized list reports itself as unsorted.
		/// </summary>
		[NonSerialized]
		private PropertyDescriptor _sortProperty;
		private ListSortDirection _sortDirection;

		public SortedCollection()
		{
		}

		public SortedCollection(IList<T> list) : base(list)
		{
		}

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override bool IsSortedCore
		{
			get { return _sortProperty != null; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return _sortProperty; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return _sortDirection; }
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			if (prop == null)
			{
				RemoveSortCore();
				return;
			}
			var items = new List<T>(Items);
			// Pairing each item with its old position makes equal keys keep their order, and
			// descending flips only the property comparison. E.g. ascending values 2a, 1, 2b give
			// 1, 2a, 2b, and descending gives 2a, 2b, 1.
			var indexed = new List<KeyValuePair<int, T>>();
			for (int i = 0; i < items.Count; i++)
				indexed.Add(new KeyValuePair<int, T>(i, items[i]));
			int sign = direction == ListSortDirection.Ascending ? 1 : -1;
			indexed.Sort((a, b) =>
			{
				int c = Comparer.Default.Compare(prop.GetValue(a.Value), prop.GetValue(b.Value)) * sign;
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			Items.Clear();
			foreach (KeyValuePair<int, T> item in indexed)
				Items.Add(item.Value);
			_sortProperty = prop;
			_sortDirection = direction;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			_sortProperty = null;
		}
	}
}
