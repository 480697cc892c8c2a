using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    ///     Sluzba hostitele (AIS) pro ukladani pristupovych udaju modulu
    /// </summary>
    [ComVisible(true)]
    public interface IAlcatrazService
    {
        ISimpleCredential LoadCredential(string target);

        void SaveCredential(string target, string user, string password);

        void DeleteCredential(string target);
    }

    /// <summary>
    ///     Ulozeny pristupovy udaj
    /// </summary>
    [ComVisible(true)]
    public interface ISimpleCredential
    {
        string LoginName { get; }

        string Password { get; }
    }
}
