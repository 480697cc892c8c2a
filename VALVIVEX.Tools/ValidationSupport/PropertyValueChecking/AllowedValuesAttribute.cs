/*
 * Names the only texts a property value may take.
 */
using System;

namespace VALVIVEX.Tools.ValidationSupport.PropertyValueChecking
{
	/// <summary>
	/// Vycet dovolenych hodnot vlastnosti.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AllowedValuesAttribute : Attribute
	{
		public AllowedValuesAttribute(params string[] values)
		{
			// A null array becomes empty, so Values is never null; an empty list then rejects
			// every non-empty value.
			Values = values ?? new string[0];
		}

		public string[] Values { get; private set; }
	}
}
