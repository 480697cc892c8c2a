namespace valvivex.eNeschopenka.UI.Forms
{
    /// <summary>
    /// Řádek mřížky historie stavů podání
    /// </summary>
    public interface IHistorieGridRecord
    {
        string Datum { get; }
        string Stav { get; }
        string StavId { get; set; }
        string IdUzivatele { get; }
        string PozadavekId { get; }
        string OdpovedId { get; }
    }
}
