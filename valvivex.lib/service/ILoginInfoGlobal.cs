namespace valvivex.lib.service
{
    /// <summary>
    /// Přihlašovací údaje platné pro celý proces (ne jen pro jedno volání).
    /// </summary>
    public interface ILoginInfoGlobal
    {
    }
}
