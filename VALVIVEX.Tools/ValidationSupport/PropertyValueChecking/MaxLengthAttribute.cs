using System;

namespace VALVIVEX.Tools.ValidationSupport.PropertyValueChecking
{
	/// <summary>
	/// Nejvetsi dovolena delka textove hodnoty vlastnosti.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class MaxLengthAttribute : Attribute
	{
		public MaxLengthAttribute(int maxLength)
		{
			MaxLength = maxLength;
		}

		public int MaxLength { get; private set; }
	}
}
