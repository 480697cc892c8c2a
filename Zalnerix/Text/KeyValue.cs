using System;

namespace Zalnerix.Text
{
	/// <summary>
	/// A key with the text that shows for it.
	/// </summary>
	[Serializable]
	public class KeyValue
	{
		public KeyValue(object key, string value)
		{
			Key = key;
			Value = value;
		}

		public object Key { get; private set; }

		public string Value { get; private set; }

		public override string ToString()
		{
			return Value;
		}
	}
}
