/*
 * Starts the stub server on a loopback port found by binding port 0 and releasing it, hands out
 * LoginClients aimed at that port, and closes the listener on dispose. Another process could take
 * the port between Stop and Start.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace raldezo.Tests
{
    /// <summary>StubServer (servercore Auth stand-in) in this process on a free port of 127.0.0.1.</summary>
    public class AuthStubFixture : IDisposable
    {
        public readonly string Port;
        private readonly HttpListener listener;

        public AuthStubFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = StubServer.Program.Start(port);
            Port = port.ToString();
        }

        public LoginClient Client()
        {
            return new LoginClient(new HttpProxy("127.0.0.1", Port));
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
