/*
 * Stand-in web sites for the tests, not the real sites. An HTTP proxy on 127.0.0.1 that answers
 * plain requests in absolute form and https requests sent as CONNECT, the latter by wrapping the
 * connection in SslStream with the stand-in's own certificate (sites.pfx). Each request goes to the
 * site that serves its host name, and every reply closes the connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Sites
{
    /// <summary>
    /// Listens on a loopback port the system picks and serves each connection on a pool thread. A
    /// CONNECT gets 200, then TLS 1.2 with the sites.pfx certificate, and one request is read
    /// inside. Requests go to their host's Site under a lock; an unknown host or a null reply gets
    /// 404.
    /// </summary>
    public class Proxy : IDisposable
    {
        public static readonly X509Certificate2 Certificate = LoadCertificate();

        public readonly Uri Address;

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Dictionary<string, Site> hosts = new Dictionary<string, Site>(StringComparer.OrdinalIgnoreCase);

        public Proxy(params Site[] sites)
        {
            foreach (Site site in sites)
                foreach (string host in site.Hosts)
                    hosts[host] = site;
            listener.Start();
            Address = new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private static X509Certificate2 LoadCertificate()
        {
            using (Stream stream = typeof(Proxy).Assembly.GetManifestResourceStream("sites.pfx"))
            using (MemoryStream bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return new X509Certificate2(bytes.ToArray(), "stand-in");
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    Request request = Request.Read(stream, null);
                    if (request != null && request.Method == "CONNECT")
                    {
                        byte[] established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                        stream.Write(established, 0, established.Length);
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                        request = Request.Read(stream, request.Host);
                    }
                    if (request == null)
                        return;

                    Site site;
                    Response response = null;
                    if (hosts.TryGetValue(request.Host, out site))
                        lock (site)
                            response = site.Handle(request);
                    (response ?? new Response { Status = 404, Body = "Not found" }).Write(stream, request.Method == "HEAD");
                }
                catch (IOException) { }
                catch (AuthenticationException) { }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
