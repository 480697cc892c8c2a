namespace valvivex.interaction
{
    /// <summary>
    /// Http metoda požadavku; jméno je zároveň text metody.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum RequestMethod
    {
        GET,
        POST
    }
}
