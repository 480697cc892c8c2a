/*
 * Declares the calls made to the servercore Auth service. Each returns a typed response that
 * exposes success flags, an error message and the reply document, plus fields specific to that
 * call.
 */
#region " Using "

using System;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Klient sluzby servercore Auth
    /// </summary>
    public interface ILoginClient
    {
        IAisGetInfoByUrlResponse AisGetInfoByUrl(string AisType, string AisUrl);

        ILoginResponse Autenticate(string userName, string password, string cert);

        IGetCertResponse GetServerInfo();

        IListResponse List(string filter, int count, int maxDocumentAge);

        ILookupResponse Lookup(Guid objectGuid);
    }
}
