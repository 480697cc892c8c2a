// Stand-in for the eBooking PDF generator's direct print (POST http://127.0.0.1:12382/pdfgen/ebprintdirect/) that
// 001's PgfgenWarmup posts an XSL-FO document to: answers 200 with a plain text telling what it got, or 400 for a
// body that is no XSL-FO.
using System.Net;

namespace StubServer
{
    public class PdfgenService : IStubService
    {
        public string Prefix => "/pdfgen/ebprintdirect/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            if (!body.Contains("http://www.w3.org/1999/XSL/Format"))
            {
                Program.Reply(context, 400, "text/plain", "XSL-FO expected");
                return;
            }
            Program.Reply(context, 200, "text/plain", "printed " + body.Length + " characters of XSL-FO");
        }
    }
}
