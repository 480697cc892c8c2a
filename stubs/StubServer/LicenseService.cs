// Stand-in for the vendor's licence service for the QTS time-stamp extension (012 EDokument asks it with the
// host's token whether the installation has the licence): it always refuses ("0"); no licence is ever granted.
using System.Net;

namespace StubServer
{
    public class LicenseService : IStubService
    {
        public string Prefix => "/license/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            Program.Reply(context, 200, "text/plain", "0");
        }
    }
}
