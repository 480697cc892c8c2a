namespace valvivex.eneschopenka
{
    /// <summary>
    /// Chyba jedné kontroly CsszMessageValidation: text pro uživatele a název kontrolovaného prvku formuláře.
    /// </summary>
    public class ValidationResult
    {
        public readonly string Message;
        public readonly string ElementName;

        public ValidationResult(string message, string elementName)
        {
            Message = message;
            ElementName = elementName;
        }
    }
}
