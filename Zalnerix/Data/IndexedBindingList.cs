using System;
using System.ComponentModel;

namespace Zalnerix.Data
{
	/// <summary>
	/// A binding list whose removals go through <see cref="RemoveAtBase"/> and <see cref="RemoveBase"/>,
	/// so that a derived list sees every item that leaves it.
	/// </summary>
	[Serializable]
	public class IndexedBindingList<T> : BindingList<T>, ISupportInitialize
	{
		[NonSerialized]
		private bool initializing;

		/// <summary>
		/// The property that the list is sorted by when no other order is given.
		/// </summary>
		public string DefaultSort { get; set; }

		/// <summary>
		/// False between <see cref="BeginInit"/> and <see cref="EndInit"/>, while no list change is raised.
		/// </summary>
		public bool IsInitialized
		{
			get { return !initializing; }
		}

		public void BeginInit()
		{
			initializing = true;
			RaiseListChangedEvents = false;
		}

		public void EndInit()
		{
			initializing = false;
			RaiseListChangedEvents = true;
			ResetBindings();
		}

		protected override void RemoveItem(int index)
		{
			RemoveAtBase(index);
		}

		public new bool Remove(T item)
		{
			return RemoveBase(item);
		}

		protected virtual void RemoveAtBase(int sortedIndex)
		{
			base.RemoveItem(sortedIndex);
		}

		protected virtual bool RemoveBase(T item)
		{
			int index = IndexOf(item);
			if (index < 0)
				return false;
			base.RemoveItem(index);
			return true;
		}
	}
}
