using System.Runtime.InteropServices;

namespace valvivex.lib.Token
{
    /// <summary>
    ///     Modul, kteremu hostitel preda svou sluzbu tokenu (ITokenService)
    /// </summary>
    [ComVisible(true)]
    public interface ITokenClient
    {
        void SetTokenService(object tokenService);
    }
}
