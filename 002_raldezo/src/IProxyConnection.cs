namespace raldezo
{
    /// <summary>
    ///     Spojeni na server a produkt hostitele
    /// </summary>
    public interface IProxyConnection
    {
        Products Product { get; }

        string ProductName { get; }

        string ServerName { get; }
    }
}
