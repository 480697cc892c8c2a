namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Zobrazuje odpověď VZP na nastavení účtu B2B verze 2 (nastaveniB2BUctu2): číslo podání, pojišťovnu a obsah odpovědi.
	/// </summary>
	internal class NastaveniUctu2ResponseViewer : NastaveniUctuResponseViewer<ECommunication.VZP.XSD.B2BUpdate2.nastaveniB2BUctu2Odpoved>
	{
	}
}
