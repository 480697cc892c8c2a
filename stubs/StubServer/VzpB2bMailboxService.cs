// Stand-in for the VZP B2B mailbox (003's VZP MessageDownloader v1 and B2BWSS2 MessageDownloader v2): every request
// that /vzpb2b/WSSOdeslaniZprav or the v1 /vzpb2b/WSSOdesliZpravu accepts (VzpB2bService answers it) queues an answer message of the same type whose
// payload (<root>Odpoved with korelaceZpravy = the request's idZpravy, stavVyrizeniPozadavku 1) correlates it.
// v2: WSSAvizo lists the unconfirmed messages, at most AvizoPageSize at a time (zkraceno="true" when more wait),
// WSSPrijemZprav gives the messages of the ids asked (state 0 for an unknown id), WSSPotvrzeniZprav confirms ids
// (they leave the queue); each server started has its own mailbox. v1 (requests signed by WS-Security, else a SOAP fault): WSSZiskejAvizo lists all,
// WSSZiskejZpravu gives one (b2b message), WSSPotvrzeniPrijetiZpravy confirms one. Log keeps "<operation> <ids>".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace StubServer
{
    /// <summary>
    /// Handle takes the operation from the last path segment and the first element of the SOAP
    /// Body; a body that is not XML, or any other operation, goes to a new VzpB2bService, and only
    /// when that answers 200 to WSSOdeslaniZprav or WSSOdesliZpravu does Enqueue add one answer per
    /// request payload that parses and carries an idZpravy. The queue is per instance and guarded
    /// by its own lock, while lastId and Log are static, so message ids keep counting up from 1001
    /// across every mailbox. Messages stay in insertion order, so WSSAvizo pages the oldest three,
    /// and reading with WSSPrijemZprav or WSSZiskejZpravu leaves them queued until a confirmation
    /// removes them.
    /// </summary>
    public class VzpB2bMailboxService : IStubService
    {
        public const int AvizoPageSize = 3;
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Wss2 = "http://www.gem.com/b2b/wss/2";
        private static readonly XNamespace B2b = "http://www.gem.com/b2b";
        private readonly List<Message> queue = new List<Message>();
        private static int lastId = 1000;

        /// <summary>What the mailbox got, e.g. "WSSPrijemZprav 1001 1002".</summary>
        public static readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();

        private class Message
        {
            public string Type, RequestId, Id;
            public DateTime Created;
            public byte[] Payload;
        }

        public string Prefix { get { return "/vzpb2b/WSS"; } }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string operation = path.Substring(path.LastIndexOf('/') + 1);
            XElement request = null;
            try { request = XDocument.Parse(body.TrimStart('\uFEFF')).Descendants(XName.Get("Body", SoapNs)).Elements().FirstOrDefault(); }
            catch (XmlException) { }
            if (request == null || !new[] { "WSSAvizo", "WSSPrijemZprav", "WSSPotvrzeniZprav", "WSSZiskejAvizo", "WSSZiskejZpravu", "WSSPotvrzeniPrijetiZpravy" }.Contains(operation))
            {
                new VzpB2bService().Handle(context, path, body);
                if ((operation == "WSSOdeslaniZprav" || operation == "WSSOdesliZpravu") && context.Response.StatusCode == 200 && request != null)
                    Enqueue(request);
                return;
            }
            if (operation.StartsWith("WSSZiskej") || operation == "WSSPotvrzeniPrijetiZpravy")
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(Encoding.UTF8.GetString(Program.RequestBytes));
                string failure = VzpB2bService.CheckSignature(doc);
                if (failure != null)
                {
                    Program.Reply(context, 500, "text/xml", "<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>wsse:FailedCheck</faultcode><faultstring>"
                        + System.Security.SecurityElement.Escape(failure) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                    return;
                }
            }
            string[] ids = request.Descendants().Where(e => e.Name.LocalName == "idOdpovedi" || e.Name.LocalName == "messageId").Select(e => e.Value).ToArray();
            Log.Enqueue((operation + " " + string.Join(" ", ids)).Trim());
            XElement answer;
            lock (queue)
            {
                switch (operation)
                {
                    case "WSSAvizo":
                        answer = new XElement(Wss2 + "avizoOdpoved", new XElement(Wss2 + "stavVyrizeniPozadavku", "1"),
                            new XElement(Wss2 + "avizoSeznamZprav", new XAttribute("zkraceno", queue.Count > AvizoPageSize ? "true" : "false"),
                                queue.Take(AvizoPageSize).Select(m => new XElement(Wss2 + "avizoZprava", new XElement(Wss2 + "idPozadavku", m.RequestId),
                                    new XElement(Wss2 + "idOdpovedi", m.Id)))));
                        break;
                    case "WSSPrijemZprav":
                        answer = new XElement(Wss2 + "prijemZpravOdpoved", new XElement(Wss2 + "stavVyrizeniPozadavku", "1"),
                            new XElement(Wss2 + "seznamZprav", ids.Select(id => Zprava(queue.FirstOrDefault(m => m.Id == id), id))));
                        break;
                    case "WSSPotvrzeniZprav":
                        queue.RemoveAll(m => ids.Contains(m.Id));
                        answer = new XElement(Wss2 + "potvrzeniZpravOdpoved", new XElement(Wss2 + "stavVyrizeniPozadavku", "1"));
                        break;
                    case "WSSZiskejAvizo":
                        answer = new XElement(B2b + "aviso", queue.Select(m => new XElement(B2b + "message", new XElement(B2b + "messageId", m.Id),
                            new XElement(B2b + "subject", m.Type), new XElement(B2b + "requestId", m.RequestId), new XElement(B2b + "created", m.Created))));
                        break;
                    case "WSSZiskejZpravu":
                        Message msg = queue.FirstOrDefault(m => m.Id == ids.FirstOrDefault());
                        answer = msg == null ? new XElement(B2b + "message")
                            : new XElement(B2b + "message", new XElement(B2b + "subject", msg.Type), new XElement(B2b + "from", "VZP"), new XElement(B2b + "to", "B2B"),
                                new XElement(B2b + "requestId", msg.RequestId), new XElement(B2b + "messageId", msg.Id), new XElement(B2b + "created", msg.Created),
                                new XElement(B2b + "payload", Convert.ToBase64String(msg.Payload)));
                        break;
                    default:
                        bool read = queue.RemoveAll(m => m.Id == ids.FirstOrDefault()) > 0;
                        answer = new XElement(B2b + "messageRead", new XElement(B2b + "messageId", ids.FirstOrDefault()), new XElement(B2b + "read", read ? "true" : "false"));
                        break;
                }
            }
            Program.Reply(context, 200, "text/xml",
                new XElement(XName.Get("Envelope", SoapNs), new XAttribute(XNamespace.Xmlns + "soap", SoapNs), new XElement(XName.Get("Body", SoapNs), answer)).ToString());
        }

        private static XElement Zprava(Message m, string id)
        {
            if (m == null)
                return new XElement(Wss2 + "zprava", new XElement(Wss2 + "idOdpovedi", id), new XElement(Wss2 + "stavVyrizeniZpravy", "0"));
            return new XElement(Wss2 + "zprava", new XElement(Wss2 + "typZpravy", m.Type), new XElement(Wss2 + "idPozadavku", m.RequestId),
                new XElement(Wss2 + "idOdpovedi", m.Id), new XElement(Wss2 + "casVytvoreni", m.Created), new XElement(Wss2 + "obsahZpravy", Convert.ToBase64String(m.Payload)),
                new XElement(Wss2 + "stavVyrizeniZpravy", "1"));
        }

        /// <summary>Queues the answer of each request of an accepted odeslaniZprav (v1: of the one b2b message).</summary>
        private void Enqueue(XElement request)
        {
            string type = VzpB2bService.TypZpravy(request, out var pozadavky);
            foreach (XElement p in pozadavky)
            {
                XElement payload;
                try { payload = VzpB2bService.Payload(p); }
                catch (XmlException) { continue; }
                string id = payload.Descendants().Where(e => e.Name.LocalName == "idZpravy").Select(e => e.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(id))
                    continue;
                XNamespace ns = payload.Name.Namespace;
                var answer = new XElement(ns + payload.Name.LocalName.Replace("Pozadavek", "Odpoved"), new XElement(ns + "korelaceZpravy", id),
                    new XElement(ns + "textOdpovedi", "Přijato ke zpracování."), new XElement(ns + "stavVyrizeniPozadavku", "1"));
                lock (queue)
                    queue.Add(new Message { Type = type, RequestId = "B2B-" + id, Id = Interlocked.Increment(ref lastId).ToString(), Created = DateTime.Now,
                        Payload = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting)) });
            }
        }
    }
}
