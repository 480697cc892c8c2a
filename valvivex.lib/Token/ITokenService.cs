using System.Runtime.InteropServices;

namespace valvivex.lib.Token
{
    /// <summary>
    ///     Sluzba hostitele (AIS), ktera modulum vydava token; vraci XML s elementem data/token
    /// </summary>
    [ComVisible(true)]
    public interface ITokenService
    {
        /// <summary>
        ///     Vrati platny token (muze byt z cache)
        /// </summary>
        string DejToken(bool productionServer);

        /// <summary>
        ///     Vyzada si novy token
        /// </summary>
        string VyzadejToken(bool productionServer);
    }
}
