using System;

namespace VALVIVEX.Tools.ValidationSupport.PropertyValueChecking
{
	/// <summary>
	/// Smi-li byt hodnota vlastnosti prazdna (null nebo prazdny text).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NullableAttribute : Attribute
	{
		public NullableAttribute(bool nullable)
		{
			IsNullable = nullable;
		}

		public bool IsNullable { get; private set; }
	}
}
