/*
 * A local HTTP listener that stands in for the program's fixed web addresses when its proxy points
 * here. It records each path and query it receives, and the caller's function gives each body.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// A web listener on this machine that answers the program's fixed addresses, reached as their proxy.
internal sealed class LocalSite : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly List<string> requests = new List<string>();
    public readonly string Proxy;

    public LocalSite(Func<string, byte[]> answer)
    {
        // Port 0 lets the system choose a free port. The listener is stopped again at once so that
        // HttpListener can bind the same number.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        this.listener.Prefixes.Add("http://*:" + port + "/");
        this.listener.Start();
        this.Proxy = "http://127.0.0.1:" + port;
        new Thread(() =>
        {
            // Closing the listener in Dispose makes GetContext throw, and the empty catch then
            // ends this background thread quietly.
            try
            {
                while (true)
                {
                    HttpListenerContext context = this.listener.GetContext();
                    // The query string is part of the recorded text, so Saw must be given the
                    // exact path with its query.
                    string url = context.Request.Url.PathAndQuery;
                    lock (this.requests) this.requests.Add(url);
                    byte[] body = answer(url);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public bool Saw(string url)
    {
        lock (this.requests) return this.requests.Contains(url);
    }

    public void Dispose()
    {
        this.listener.Close();
    }
}
