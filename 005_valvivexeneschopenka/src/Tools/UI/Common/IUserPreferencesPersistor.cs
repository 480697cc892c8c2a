namespace valvivex.eNeschopenka.Tools.UI.Common
{
    /// <summary>
    /// Úložiště uživatelských předvoleb formulářů: hodnota pod dvojicí (klíč formuláře, název)
    /// </summary>
    public interface IUserPreferencesPersistor
    {
        string this[string key, string name] { get; set; }
        void Save();
    }
}
