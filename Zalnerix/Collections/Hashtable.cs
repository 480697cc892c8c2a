using System;
using System.Collections.Generic;

namespace Zalnerix.Collections
{
	/// <summary>
	/// A dictionary whose indexer gives the default value (null) for a key it does not hold.
	/// </summary>
	[Serializable]
	public class Hashtable<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public new TValue this[TKey key]
		{
			get
			{
				TValue value;
				TryGetValue(key, out value);
				return value;
			}
			set { base[key] = value; }
		}
	}
}
