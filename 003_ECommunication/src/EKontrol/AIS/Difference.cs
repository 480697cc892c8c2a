/*
 * Holds one mismatch found by Comparer: the property key, both values as text, and a severity that
 * defaults to Error. A property that is null or empty throws. Null values become empty strings.
 * The date overload formats dates with DateTime.ToString, so a B2B sentinel date appears as that
 * date rather than as empty.
 */
using System;

namespace ECommunication.EKontrol.AIS
{
	public class Difference
	{
		public Difference(string property, string aisValue, string zpValue, DifferenceType difType = DifferenceType.Error)
		{
			if (string.IsNullOrEmpty(property))
			{
				throw new ArgumentNullException(nameof(property));
			}

			Property = property;
			AisValue = aisValue ?? string.Empty;
			ZpValue = zpValue ?? string.Empty;
			DifType = difType;
		}

		public Difference(string property, DateTime? aisValue, DateTime zpValue, DifferenceType difType = DifferenceType.Error)
		{
			if (string.IsNullOrEmpty(property))
			{
				throw new ArgumentNullException(nameof(property));
			}

			Property = property;
			AisValue = (aisValue == null) ? string.Empty : aisValue.ToString();
			ZpValue = zpValue.ToString();
			DifType = difType;
		}

		public string Property { get; private set; }
		public string AisValue { get; private set; }
		public string ZpValue { get; private set; }
		public DifferenceType DifType { get; private set; }
	}
}
