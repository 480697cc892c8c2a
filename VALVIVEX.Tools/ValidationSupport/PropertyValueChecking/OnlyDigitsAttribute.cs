using System;

namespace VALVIVEX.Tools.ValidationSupport.PropertyValueChecking
{
	/// <summary>
	/// Hodnota vlastnosti smi obsahovat jen cislice.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class OnlyDigitsAttribute : Attribute
	{
	}
}
