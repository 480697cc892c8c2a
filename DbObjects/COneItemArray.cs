using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DbObjects
{
	/// <summary>
	/// A list of exactly one item, for binding one object to list controls; a derived class hooks
	/// onto the item it holds in <see cref="Advise"/> and lets go of it in <see cref="UnAdvise"/>.
	/// </summary>
	[Serializable]
	public abstract class COneItemArray : ISerializable
	{
		private object _item;

		[field: NonSerialized]
		public event ListChangedEventHandler ListChanged;

		protected COneItemArray(object item)
		{
			this.item = item;
		}

		protected COneItemArray(SerializationInfo info, StreamingContext context)
		{
			this.item = info.GetValue("item", typeof(object));
		}

		public virtual object item
		{
			get { return _item; }
			set
			{
				if (_item != null)
					UnAdvise(_item);
				_item = value;
				if (_item != null)
					Advise(_item);
				RaiseListChanged(ListChangedType.ItemChanged, 0);
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("item", _item);
		}

		protected void RaiseListChanged(ListChangedType type, int index)
		{
			if (ListChanged != null)
				ListChanged(this, new ListChangedEventArgs(type, index));
		}

		protected virtual void Advise(object item)
		{
		}

		protected virtual void UnAdvise(object item)
		{
		}
	}
}
