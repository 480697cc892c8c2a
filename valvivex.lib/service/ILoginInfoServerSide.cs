namespace valvivex.lib.service
{
    /// <summary>
    /// Přihlašovací údaje volajícího, jak je zná server (z hlaviček požadavku).
    /// </summary>
    public interface ILoginInfoServerSide : ILoginInfo
    {
    }
}
