#region " Using "

using System;
using System.Xml;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Prime spojeni modulu na servercore: zjisteni databaze AIS podle jeho URL
    /// </summary>
    public interface IClientDirect
    {
        void Init(string serverName, string serverPort);

        void InitAis(string aisType, string aisUrl);

        bool AisGetInfoByUrl(out XmlElement aisInfo, out string ipsUrl, out string ipsType, out Guid dbid);
    }
}
