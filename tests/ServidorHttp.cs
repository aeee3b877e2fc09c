/*
 * Test HTTP server whose background thread takes requests one at a time and passes each to the
 * caller's handler. It closes the response, or aborts it if the handler throws. Dispose closes the
 * listener, which ends the loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Testes
{
    /// <summary>
    /// HttpListener on a free port of this machine, answering each request with the given handler.
    /// </summary>
    public sealed class ServidorHttp : IDisposable
    {
        private readonly HttpListener iListener = new HttpListener();
        public readonly int iiPorta = PortaLivre();
        public string isEndereco => "http://127.0.0.1:" + iiPorta + "/";

        public ServidorHttp(Action<HttpListenerContext> aTratador, string asHost = "127.0.0.1")
        {
            // Passing "*" as host makes the listener accept any Host header, as needed for
            // requests addressed to another machine.
            iListener.Prefixes.Add("http://" + asHost + ":" + iiPorta + "/");
            iListener.Start();
            new Thread(() =>
            {
                while (iListener.IsListening)
                {
                    try
                    {
                        // GetContext blocks; after Dispose closes the listener it throws, the
                        // outer catch swallows that, and IsListening ends the loop.
                        HttpListenerContext loContexto = iListener.GetContext();
                        try { aTratador(loContexto); loContexto.Response.Close(); }
                        catch (Exception) { loContexto.Response.Abort(); }
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public static int PortaLivre()
        {
            // Port 0 lets the system pick a free loopback port, which is read back and released.
            TcpListener loTcp = new TcpListener(IPAddress.Loopback, 0);
            loTcp.Start();
            int liPorta = ((IPEndPoint)loTcp.LocalEndpoint).Port;
            loTcp.Stop();
            return liPorta;
        }

        public void Dispose() => iListener.Close();
    }
}
