namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Druh dotazu B2B, pod kterým je odpověď uložena v cache (sloupec typpozadavku).
	/// </summary>
	public enum RecordType
	{
		B2BStavPojisteni = 1,
		B2BStavSmlouvy = 2,
		B2BPojKeKapitaciRegistrace = 3,
		B2BRegistracePojistence = 4,
		B2BOvereniPoskytnutePece = 5
	}
}
