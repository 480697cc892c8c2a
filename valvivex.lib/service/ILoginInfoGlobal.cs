namespace valvivex.lib.service
{
    /// <summary>
    ///     Údaje o přihlášení platné pro celý proces (modul přihlášený v AIS)
    /// </summary>
    public interface ILoginInfoGlobal : ILoginInfo
    {
    }
}
