/*
 * A loopback HTTP listener that acts as the tracking endpoint for tests. A module initializer
 * points HTTP_PROXY at a port picked once per test process, so the game's requests are refused
 * until a TrackingProxy is built and starts listening on that port. Each accepted connection is
 * read up to the blank line that ends its headers. Its first line is recorded under a lock, and a
 * fixed 200 reply is written before the connection closes. Dispose stops the listener, which makes
 * the pending accept throw and ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace Game.Tests
{
    /// <summary>
    /// The tracking endpoint the game reaches through HTTP_PROXY: down (connection refused) until
    /// a test brings it up, then answers 200 and records each request line.
    /// </summary>
    public sealed class TrackingProxy : IDisposable
    {
        /// <summary>
        /// Chosen once per process and shared by every instance, so the proxy variable set at
        /// module load still names the port each later proxy listens on.
        /// </summary>
        public static readonly int Port = FreePort();

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, Port);
        private readonly List<string> _requests = new List<string>();

        /// <summary>
        /// Runs when the test assembly loads, before any test code, so every HTTP request the game
        /// makes is sent to Port.
        /// </summary>
        [ModuleInitializer]
        internal static void PointHttpAtProxy()
        {
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + Port);
        }

        public TrackingProxy()
        {
            _listener.Start();
            // Serve is not awaited and runs for the listener's lifetime; any exception, including
            // the one Stop causes, ends in its catch.
            Task.Run(Serve);
        }

        public string[] Requests
        {
            get
            {
                lock (_requests)
                {
                    // Returns a copy under the lock because Serve appends from a pool thread.
                    return _requests.ToArray();
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task Serve()
        {
            try
            {
                while (true)
                {
                    using (var client = await _listener.AcceptTcpClientAsync())
                    {
                        var stream = client.GetStream();
                        var head = new StringBuilder();
                        var buffer = new byte[4096];
                        // Reads only until the header terminator appears; a body after it is
                        // ignored. A client that closes early (read returns 0) still has its
                        // partial first line recorded.
                        while (!head.ToString().Contains("\r\n\r\n"))
                        {
                            var read = await stream.ReadAsync(buffer, 0, buffer.Length);
                            if (read == 0)
                            {
                                break;
                            }
                            head.Append(Encoding.ASCII.GetString(buffer, 0, read));
                        }
                        lock (_requests)
                        {
                            _requests.Add(head.ToString().Split("\r\n")[0]);
                        }
                        var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        await stream.WriteAsync(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception)
            {
                // Stopped.
            }
        }

        /// <summary>
        /// Binds port 0 so the OS assigns a free port, then releases it so a TrackingProxy can bind
        /// the same number later.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
