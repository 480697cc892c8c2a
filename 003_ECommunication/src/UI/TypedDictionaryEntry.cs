namespace ECommunication.UI
{
    /// <summary>
    /// Položka seznamu hodnot pro ComboBox: hodnota (ValueMember "Value") a její text (DisplayMember "Display").
    /// </summary>
    internal class TypedDictionaryEntry<TValue, TDisplay>
    {
        public TypedDictionaryEntry(TValue value, TDisplay display)
        {
            Value = value;
            Display = display;
        }

        public TValue Value { get; private set; }
        public TDisplay Display { get; private set; }
    }
}
