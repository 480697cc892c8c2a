// Stand-in for the eBooking server's eMessage service (http://127.0.0.1:12382/ebooking/ebooking-1) that 001's
// EmessageServer calls: SOAP GetSchedulledMessages(datumOd, datumDo) answers with the scheduled SMS of the days
// asked, one per day from datumOd to datumDo (DataArray/DataItem with DATUM, ZDROJ), in a VirtualSmsListDocument.
using System;
using System.Globalization;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace StubServer
{
    public class EBookingService : IStubService
    {
        public string Prefix => "/ebooking/ebooking-1";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            Match od = Regex.Match(body, "<(\\w+:)?datumOd[^>]*>([^<]*)<");
            Match dO = Regex.Match(body, "<(\\w+:)?datumDo[^>]*>([^<]*)<");
            if (!body.Contains("GetSchedulledMessages") || !od.Success || !dO.Success)
            {
                Program.Reply(context, 400, "text/plain", "GetSchedulledMessages(datumOd, datumDo) expected");
                return;
            }
            var items = new StringBuilder();
            DateTime to = DateTime.Parse(dO.Groups[2].Value, CultureInfo.InvariantCulture);
            for (DateTime day = DateTime.Parse(od.Groups[2].Value, CultureInfo.InvariantCulture); day <= to; day = day.AddDays(1))
            {
                items.AppendFormat("<DataItem><DATUM>{0:yyyy-MM-dd}</DATUM><ZDROJ>eBooking</ZDROJ></DataItem>", day);
            }
            string answer = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + "<GetSchedulledMessagesResponse xmlns=\"http://cz.valvivex.com/\"><GetSchedulledMessagesResult>"
                + "<VirtualSmsListDocument xmlns=\"http://cz.valvivex.com/\"><VirtualSmsList><DataArray xmlns=\"\">" + items + "</DataArray></VirtualSmsList></VirtualSmsListDocument>"
                + "</GetSchedulledMessagesResult></GetSchedulledMessagesResponse></s:Body></s:Envelope>";
            Program.Reply(context, 200, "text/xml", answer);
        }
    }
}
