using System;

namespace valvivex.lib.service
{
    /// <summary>
    ///     Údaje o přihlášení modulu v AIS (hlavičky pro servery)
    /// </summary>
    public interface ILoginInfo
    {
        string AisAuthUserId { get; }
        string AisType { get; }
        string AisUrl { get; }
        Guid AisDbId { get; }
        int AisUserId { get; }
        string ClientId { get; }
        string ClientVer { get; }
        string CompName { get; }
        string G2ExtendedInfo { get; }
    }
}
