// Stand-in server for the outside web services that the modules call. It listens on 127.0.0.1 only;
// each service is one IStubService class in its own file and answers from the request it gets.
// Start: mono StubServer.exe [port] [https port]   (default 18080 and 18443); it serves until it is ended
// (Ctrl+C, SIGTERM) and reads no stdin, so it runs in the background of a terminal or a script alike.
// The HTTPS port (HttpsPort.cs) serves the same services as https://localhost:<port>/.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StubServer
{
    /// <summary>One outside service: the path prefix it serves and its handler.</summary>
    public interface IStubService
    {
        string Prefix { get; }

        /// <summary>Answers one request; path is the request path below the host.</summary>
        void Handle(HttpListenerContext context, string path, string body);
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            int httpsPort = args.Length > 1 ? int.Parse(args[1]) : 18443;
            // the HTTPS port first: once the plain port answers, both serve (a script waits for that)
            using (HttpsPort.Start(httpsPort))
            using (Start(port))
            using ((IDisposable)EDavkyService.Start(port))
            {
                Console.WriteLine("StubServer listening on http://127.0.0.1:{0}/ and https://localhost:{1}/", port, httpsPort);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        /// <summary>Starts serving every IStubService of this assembly on 127.0.0.1:port.</summary>
        public static HttpListener Start(int port) => Start(string.Format("http://127.0.0.1:{0}/", port));

        /// <summary>Starts serving every IStubService of this assembly under the prefix (the longest service prefix that matches wins).</summary>
        public static HttpListener Start(string prefix)
        {
            IStubService[] services = typeof(Program).Assembly.GetTypes()
                .Where(t => typeof(IStubService).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
                .Select(t => (IStubService)Activator.CreateInstance(t))
                .OrderByDescending(s => s.Prefix.Length)
                .ToArray();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => Serve(listener, services)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListener listener, IStubService[] services)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Dispatch(context, services));
            }
        }

        private static void Dispatch(HttpListenerContext context, IStubService[] services)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                var raw = new MemoryStream();
                context.Request.InputStream.CopyTo(raw);
                RequestBytes = raw.ToArray();
                string body = Encoding.UTF8.GetString(RequestBytes);
                IStubService service = services.FirstOrDefault(s => path.StartsWith(s.Prefix, StringComparison.OrdinalIgnoreCase));
                if (service == null)
                {
                    Reply(context, 404, "text/plain", "no stand-in for " + path);
                    return;
                }
                service.Handle(context, path, body);
            }
            catch (Exception ex)
            {
                try { Reply(context, 500, "text/plain", ex.ToString()); }
                catch (Exception) { } // the listener may have answered and closed it already (e.g. 411)
            }
        }

        /// <summary>The body of the request being handled on this thread, as sent (binary protocols).</summary>
        [ThreadStatic] public static byte[] RequestBytes;

        /// <summary>Writes an answer and closes the request.</summary>
        public static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
