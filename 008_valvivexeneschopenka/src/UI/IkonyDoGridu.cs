namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// Ikona stavu neschopenky ve sloupci gridu (NeschopenkaGridRecord.GridStavPn).
    /// </summary>
    internal enum IkonyDoGridu
    {
        None,
        SmazanaUzi,
        Nahrazena,
        PripravenaOpravna,
        PripravenaPuvodni,
        Sending,
        Send,
        Poll,
        DeletedOdmitnuto,
        DeletedPrijato
    }
}
