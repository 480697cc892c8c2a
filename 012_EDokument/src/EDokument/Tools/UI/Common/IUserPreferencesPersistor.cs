namespace EDokument.Tools.UI.Common
{
    /// <summary>
    /// Úložiště uživatelských předvoleb: hodnota podle klíče formuláře a jména.
    /// </summary>
    public interface IUserPreferencesPersistor
    {
        string this[string key, string name] { get; set; }

        void Save();

        void DeleteAll();
    }
}
