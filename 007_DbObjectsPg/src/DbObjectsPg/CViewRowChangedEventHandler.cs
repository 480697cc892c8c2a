namespace DbObjectsPg
{
	/// <summary>
	/// Udalsot kt signailizuje zmen riadku
	/// </summary>
	public delegate void CViewRowChangedEventHandler(object sender, CViewRowChangedEventArgs e);
}
