using System;

namespace DbObjects
{
	/// <summary>
	/// The type of the value that a property declared as object holds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyTypeAttribute : Attribute
	{
		public static readonly PropertyTypeAttribute Default = new PropertyTypeAttribute(typeof(string));

		public PropertyTypeAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }
	}
}
