// Stand-in for the AIS host's credential store (VALVIVEX.Tools.Alcatraz.IAlcatrazService), which in the
// practice program keeps the modules' logins in the host's protected store. Here they are kept in memory,
// one per target, for the life of the process.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.Alcatraz;

namespace HostServices
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AlcatrazService : IAlcatrazService
    {
        private readonly Dictionary<string, SimpleCredential> store = new Dictionary<string, SimpleCredential>();

        /// <summary>Stored credential of the target, or null.</summary>
        public ISimpleCredential LoadCredential(string target)
        {
            lock (store)
                return store.TryGetValue(target, out var credential) ? credential : null;
        }

        public void SaveCredential(string target, string user, string password)
        {
            lock (store)
                store[target] = new SimpleCredential(user, password);
        }

        public void DeleteCredential(string target)
        {
            lock (store)
                store.Remove(target);
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SimpleCredential : ISimpleCredential
    {
        public SimpleCredential(string loginName, string password)
        {
            LoginName = loginName;
            Password = password;
        }

        public string LoginName { get; }

        public string Password { get; }
    }
}
