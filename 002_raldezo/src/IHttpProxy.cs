namespace raldezo
{
    /// <summary>
    ///     Kanal, kterym jde SOAP pozadavek na server
    /// </summary>
    public interface IHttpProxy
    {
        /// <summary>
        ///     Posle SOAP obalku <paramref name="inStream" /> na adresar <paramref name="dir" /> serveru, vrati odpoved
        /// </summary>
        void WebInvokeSoap(string dir, int timeout, out string outStream, string inStream, string soapAction, string username, string password);
    }
}
