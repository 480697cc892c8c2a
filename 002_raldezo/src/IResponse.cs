#region " Using "

using System;
using System.Xml;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Odpoved serveru
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        ///     server odpovedel chybou (SOAP Fault) nebo nesrozumitelne
        /// </summary>
        bool IsFailure { get; }

        /// <summary>
        ///     server vratil vysledek
        /// </summary>
        bool IsSuccesful { get; }

        string ErrorMessage { get; }

        XmlDocument Doc { get; }
    }

    /// <summary>
    ///     Uzivatel adresare
    /// </summary>
    public interface IAuthInfo
    {
        Guid Guid { get; }

        string FirstName { get; }

        string LastName { get; }

        string FullName { get; }

        string Email { get; }
    }

    public interface IGetCertResponse : IResponse
    {
        /// <summary>
        ///     sifrovaci certifikat serveru (base64 DER)
        /// </summary>
        string Certificate { get; }

        string ServerPort { get; }
    }

    public interface ILoginResponse : IResponse, IAuthInfo
    {
        bool IsValid { get; }

        string SessionId { get; }
    }

    public interface IAisGetInfoByUrlResponse : IResponse
    {
        Guid AisDbId { get; }

        string ServerName { get; }

        string ServerPort { get; }
    }

    public interface IListResponse : IResponse
    {
        IAuthInfo[] Auths { get; }
    }

    public interface ILookupResponse : IResponse, IAuthInfo
    {
    }
}
