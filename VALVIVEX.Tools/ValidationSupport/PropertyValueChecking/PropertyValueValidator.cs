/*
 * Checks an object's public properties against their checking attributes and collects one error
 * per failed check into a new ValidationResult. Each value is turned into invariant-culture text
 * before any check runs.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace VALVIVEX.Tools.ValidationSupport.PropertyValueChecking
{
	/// <summary>
	/// Zkontroluje verejne vlastnosti objektu podle jejich atributu (Nullable, MaxLength,
	/// OnlyDigits, AllowedValues). Text chyby uvadi vlastnost v apostrofech ('Nazev').
	/// </summary>
	public static class PropertyValueValidator
	{
		public static ValidationResult Validate(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			var result = new ValidationResult();
			foreach (PropertyInfo pi in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				// Skips write-only properties, indexers and properties that carry no attribute at
				// all.
				if (!pi.CanRead || pi.GetIndexParameters().Length > 0 || !Attribute.IsDefined(pi, typeof(Attribute)))
					continue;
				var nullable = (NullableAttribute)Attribute.GetCustomAttribute(pi, typeof(NullableAttribute));
				var maxLength = (MaxLengthAttribute)Attribute.GetCustomAttribute(pi, typeof(MaxLengthAttribute));
				var onlyDigits = (OnlyDigitsAttribute)Attribute.GetCustomAttribute(pi, typeof(OnlyDigitsAttribute));
				var allowed = (AllowedValuesAttribute)Attribute.GetCustomAttribute(pi, typeof(AllowedValuesAttribute));
				if (nullable == null && maxLength == null && onlyDigits == null && allowed == null)
					continue;

				object raw = pi.GetValue(obj, null);
				// Invariant culture keeps the text the same on every machine, so 1.5 always
				// becomes "1.5" before its length and digits are checked.
				string value = raw == null ? null : Convert.ToString(raw, CultureInfo.InvariantCulture);
				string name = pi.Name;
				// An empty value is checked only against Nullable; MaxLength, OnlyDigits and
				// AllowedValues never fail on it.
				if (string.IsNullOrEmpty(value))
				{
					if (nullable != null && !nullable.IsNullable)
						Add(result, name, "NullableError", "Hodnota '{0}' musí být vyplněna.");
					continue;
				}
				if (maxLength != null && value.Length > maxLength.MaxLength)
					Add(result, name, "MaxLengthError", "Hodnota '{0}' je delší než {1} znaků.", maxLength.MaxLength);
				// Stops at the first non-digit, so "12a4b" yields a single OnlyDigitsError.
				if (onlyDigits != null)
					foreach (char c in value)
						if (c < '0' || c > '9')
						{
							Add(result, name, "OnlyDigitsError", "Hodnota '{0}' smí obsahovat jen číslice.");
							break;
						}
				// Array.IndexOf compares strings with Equals, so the match is case-sensitive: with
				// allowed values "A", "B" the value "a" fails.
				if (allowed != null && Array.IndexOf(allowed.Values, value) < 0)
					Add(result, name, "AllowedValuesError", "Hodnota '{0}' musí být jedna z: {1}.", string.Join(", ", allowed.Values));
			}
			return result;
		}

		private static void Add(ValidationResult result, string propertyName, string code, string format, object arg = null)
		{
			// In the message, {0} becomes the property name and {1} the extra argument, such as
			// the length limit or the list of allowed values.
			result.AddError(new ErrorInfo { PropertyName = propertyName, Code = code, Message = string.Format(format, propertyName, arg) });
		}
	}
}
