namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Polozka seznamu (ComboBox s ValueMember "Value" a DisplayMember "Display"): hodnota a jeji text.
	/// </summary>
	public class ValueDisplayPair<TValue, TDisplay>
	{
		public ValueDisplayPair(TValue value, TDisplay display)
		{
			Value = value;
			Display = display;
		}

		public TValue Value { get; private set; }

		public TDisplay Display { get; private set; }

		public override string ToString()
		{
			return Display == null ? string.Empty : Display.ToString();
		}
	}
}
