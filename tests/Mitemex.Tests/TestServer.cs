using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Mitemex.StubServer;

namespace Mitemex.Tests
{
    /// <summary>
    /// The tests' stand-in server, on a free port of this machine, so that the tests run beside a server started
    /// as the README starts it. The app's one server setting (MITEMEX_SERVER_URL) points at it, in this process
    /// and in the hosts the tests start.
    /// </summary>
    public static class TestServer
    {
        static readonly object gate = new object();
        static WebApplication server;

        public static string Url { get; private set; }

        [ModuleInitializer]
        internal static void PointTheAppAtIt()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://localhost:" + port + "/";
            Environment.SetEnvironmentVariable("MITEMEX_SERVER_URL", Url);
        }

        public static void EnsureStarted()
        {
            lock (gate)
            {
                if (server != null) return;
                server = StubServerApp.Build(Url.TrimEnd('/'));
                server.StartAsync().Wait();
            }
        }
    }
}
