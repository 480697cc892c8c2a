namespace valvivex.lib.service
{
    /// <summary>
    /// Přihlašovací údaje na serveru i s typem a adresou AIS volajícího.
    /// </summary>
    public interface ILoginInfoServerSide2 : ILoginInfoServerSide
    {
        new string AisType { get; }
        new string AisUrl { get; }
    }
}
