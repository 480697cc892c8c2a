namespace raldezo
{
    /// <summary>
    ///     Konfigurace prihlaseni: spojeni a kanal na server
    /// </summary>
    public interface ILoginConfig : IProxyConnection, IHttpProxy
    {
    }
}
