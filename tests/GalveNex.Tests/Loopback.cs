/*
 * Serves HTTP on a free loopback port for tests. The constructor picks the port, starts the
 * listener and runs a background loop. For each request, the loop reads the body, passes it to the
 * handler and writes back the returned status and UTF-8 body. Dispose closes the listener, which
 * ends the loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GalveNex.Tests
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 that answers each request through the test's handler.
    /// </summary>
    sealed class Loopback : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public string Url { get; }

        public Loopback(Func<HttpListenerRequest, string, (int status, string body)> handler)
        {
            // Binding to port 0 lets the OS choose a free port. The probe is stopped so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContextAsync throws once Dispose has closed the listener; catching the
                    // exception ends the loop.
                    try { context = await listener.GetContextAsync(); } catch { return; }
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var (status, reply) = handler(context.Request, body);
                    context.Response.StatusCode = status;
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reply);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => listener.Close();
    }
}
