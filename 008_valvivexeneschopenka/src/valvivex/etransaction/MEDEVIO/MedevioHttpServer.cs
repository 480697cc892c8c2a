/*
 * Runs a local HTTP endpoint on a background thread that accepts JSON commands by POST. It gives a
 * command an id if it lacks one, queues it, and announces the id through an observable. The host
 * reads the pending queue as XML with GetCommands and removes a command by id with CommitCommand,
 * which also keeps that command for PeekCommandLastResult. The commands list is shared between the
 * listener thread and callers, and every access locks on it. Listening starts inside the
 * constructor; Dispose closes the listener, which ends the serve loop, and completes the
 * observable.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive.Subjects;
using System.Text;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.etransaction.MEDEVIO
{
    /// <summary>
    /// Místní server (HttpListener na 127.0.0.1, port z appSettings "medeviolocalserverport", jinak 18099), na který
    /// integrovaný systém POSTuje příkazy pro AIS jako JSON. AIS si je čte (GetCommands, GetCommandObs dává id nových)
    /// a potvrzuje (CommitCommand); poslední potvrzený příkaz ukáže PeekCommandLastResult.
    /// </summary>
    public class MedevioHttpServer : IDisposable
    {
        /// <summary>
        /// Jádro modulu, které server spustilo.
        /// </summary>
        public interface MedevioHttpServerParent
        {
        }

        /// <summary>
        /// Služba integrace, jejímž jménem server běží.
        /// </summary>
        public interface IIntegrationService
        {
        }

        private readonly MedevioHttpServerParent parent;
        private readonly IIntegrationService integrationService;
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Pending commands in arrival order; the serve thread adds to it while callers read and
        /// remove, so every access locks this list.
        /// </summary>
        private readonly List<JObject> commands = new List<JObject>();
        /// <summary>
        /// OnNext is called from the serve thread, so subscribers run synchronously on that thread
        /// before the HTTP response is written.
        /// </summary>
        private readonly Subject<string> commandObs = new Subject<string>();
        /// <summary>
        /// Written under the commands lock in CommitCommand but read without it in
        /// PeekCommandLastResult; a reference read is atomic, so Peek sees either the previous or
        /// the new command.
        /// </summary>
        private JObject lastResult;

        public MedevioHttpServer(MedevioHttpServerParent parent, IIntegrationService integrationService)
        {
            this.parent = parent;
            this.integrationService = integrationService;
            string port = ConfigurationManager.AppSettings["medeviolocalserverport"];
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", string.IsNullOrWhiteSpace(port) ? "18099" : port.Trim()));
            // Starting inside the constructor means a failure to bind the prefix surfaces as an
            // exception from new.
            listener.Start();
            // Background thread, so it does not keep the process alive after the host exits.
            new Thread(Serve) { IsBackground = true, Name = "MedevioHttpServer" }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives; after Dispose closes the listener
                    // it throws, and the return below ends the thread.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                JObject answer;
                try
                {
                    if (!"POST".Equals(context.Request.HttpMethod, StringComparison.OrdinalIgnoreCase))
                    {
                        // Throwing sends a non-POST request into the catch below, so the client
                        // gets 400 with this message.
                        throw new InvalidOperationException("Příkaz se posílá metodou POST.");
                    }
                    // The body is read as UTF-8 whatever charset the request declares.
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    // Invalid JSON, or JSON that is not an object such as an array, throws here
                    // and is answered with 400.
                    JObject command = JObject.Parse(body);
                    // A missing or blank id is replaced by a 32-hex-digit Guid in N format and
                    // written back into the command, so CommitCommand can find it. Duplicate ids
                    // are not rejected.
                    string id = command["id"]?.ToString();
                    if (string.IsNullOrWhiteSpace(id))
                    {
                        id = Guid.NewGuid().ToString("N");
                        command["id"] = id;
                    }
                    lock (commands)
                    {
                        // Queued before OnNext, so a subscriber reacting to the id already finds
                        // the command in GetCommands.
                        commands.Add(command);
                    }
                    Trace.WriteLine(string.Format("[MedevioHttpServer]|{0}|command|{1}", DateTime.Now.ToString("o"), id));
                    answer = new JObject { ["id"] = id };
                    commandObs.OnNext(id);
                }
                catch (Exception ex)
                {
                    // Any failure above yields 400 and nothing is queued; note that "error" is the
                    // string "true", not a JSON boolean.
                    status = 400;
                    answer = new JObject { ["error"] = "true", ["message"] = ex.Message };
                }
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the output stream completes the response; if the client has gone,
                    // the exception is only traced and the loop keeps serving.
                    context.Response.OutputStream.Close();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Nepotvrzené příkazy: &lt;commands&gt;&lt;command&gt;...&lt;/command&gt;...&lt;/commands&gt;.
        /// </summary>
        public XmlDocument GetCommands()
        {
            JArray pending;
            lock (commands)
            {
                // Deep clones are taken inside the lock, so the XML conversion works on copies
                // while the serve thread keeps adding.
                pending = new JArray(commands.Select(c => c.DeepClone()));
            }
            // Wrapping the array under "command" makes DeserializeXmlNode emit one command element
            // per queued item beneath the commands root.
            return JsonConvert.DeserializeXmlNode(new JObject { ["command"] = pending }.ToString(), "commands");
        }

        /// <summary>
        /// Id každého nově přijatého příkazu.
        /// </summary>
        public IObservable<string> GetCommandObs()
        {
            return commandObs;
        }

        /// <summary>
        /// Potvrdí (odebere) příkaz; neznámé id vyhodí výjimku.
        /// </summary>
        public void CommitCommand(string id)
        {
            lock (commands)
            {
                // The id comparison is ordinal and case-sensitive; with duplicate ids the first
                // queued match is taken.
                JObject command = commands.FirstOrDefault(c => string.Equals(c["id"]?.ToString(), id));
                if (command == null)
                {
                    // Committing the same id twice lands here, because the first commit already
                    // removed it.
                    throw new ArgumentException(string.Format("Příkaz '{0}' neexistuje.", id), "id");
                }
                commands.Remove(command);
                lastResult = command;
            }
        }

        /// <summary>
        /// Naposledy potvrzený příkaz (&lt;command&gt;), null dokud žádný není.
        /// </summary>
        public XmlDocument PeekCommandLastResult()
        {
            // Copied to a local so the null check and the conversion see the same reference even
            // if a commit happens meanwhile.
            JObject last = lastResult;
            return last == null ? null : JsonConvert.DeserializeXmlNode(last.ToString(), "command");
        }

        public void Dispose()
        {
            // Closing makes the blocked GetContext throw, which ends the serve loop.
            listener.Close();
            // Tells subscribers that no more ids will come.
            commandObs.OnCompleted();
        }
    }
}
