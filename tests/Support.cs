using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace it.dratefen.tests
{
    /// <summary>HTTP server on 127.0.0.1 that serves fixed bodies by path; unknown paths get 404.</summary>
    sealed class LocalHttp : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Maps a request's absolute path to the action that writes its response; Serve fills it.
        /// </summary>
        public readonly Dictionary<string, Action<HttpListenerResponse>> Routes = new Dictionary<string, Action<HttpListenerResponse>>();
        public string Root { get; }

        public LocalHttp()
        {
            // The listener prefix needs a fixed port, so FreePort chooses one before the listener
            // starts.
            Root = string.Format("http://127.0.0.1:{0}/", FreePort());
            listener.Prefixes.Add(Root);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Binds port 0 so the system assigns an unused loopback port, reads that port and releases
        /// it. Tests also use it to build a URL where nothing listens.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Serve(string path, byte[] body) => Routes[path] = r => Write(r, body);

        public static void Write(HttpListenerResponse r, byte[] body)
        {
            r.ContentLength64 = body.Length;
            r.OutputStream.Write(body, 0, body.Length);
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener, which ends the thread.
                try { ctx = listener.GetContext(); } catch { return; }
                Action<HttpListenerResponse> route;
                if (Routes.TryGetValue(ctx.Request.Url.AbsolutePath, out route)) route(ctx.Response);
                else ctx.Response.StatusCode = 404;
                // Closing sends the response, including a 404 with no body.
                ctx.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    /// <summary>HTTPS server on 127.0.0.1 with the test certificate in data/localhost.pfx, trusted by this process while it runs;
    /// an unknown path closes the connection.</summary>
    sealed class LocalHttps : IDisposable
    {
        /// <summary>
        /// Port 0 here; the real port is read after Start and put into Root.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly X509Certificate2 cert;
        public readonly Dictionary<string, byte[]> Routes = new Dictionary<string, byte[]>();
        public string Root { get; }

        public LocalHttps()
        {
            // The certificate is an embedded resource, copied into memory so its bytes can be
            // loaded.
            using (var pfx = typeof(LocalHttps).Assembly.GetManifestResourceStream("it.dratefen.tests.localhost.pfx"))
            using (var ms = new MemoryStream()) { pfx.CopyTo(ms); cert = new X509Certificate2(ms.ToArray(), ""); }
            // This callback is process-wide. While the server lives, any HTTPS client in the
            // process accepts a server certificate only if its hash matches the test
            // certificate's.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c.GetCertHashString() == cert.GetCertHashString();
            listener.Start();
            Root = string.Format("https://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(Loop) { IsBackground = true }.Start();
        }

        void Loop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch { return; }
                try
                {
                    var ssl = new SslStream(client.GetStream());
                    ssl.AuthenticateAsServer(cert);
                    string head = "";
                    var buf = new byte[4096];
                    // Reads until the header's blank line has arrived or the stream ends. n starts
                    // at 1 so the loop runs at least once, and the loop's step clause appends each
                    // read to head.
                    for (int n = 1; n > 0 && !head.Contains("\r\n\r\n"); head += Encoding.ASCII.GetString(buf, 0, n)) n = ssl.Read(buf, 0, buf.Length);
                    // The second space-separated token of the request line is the path: GET
                    // /ver.xml HTTP/1.1 gives /ver.xml. An unregistered path throws
                    // KeyNotFoundException, which is caught below, so the connection closes with
                    // no reply.
                    byte[] body = Routes[head.Split(' ')[1]];
                    // Connection: close tells the client that the connection ends after this body.
                    var status = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 200 OK\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", body.Length));
                    ssl.Write(status, 0, status.Length);
                    ssl.Write(body, 0, body.Length);
                    ssl.Close();
                }
                catch (Exception) { }
                client.Close();
            }
        }

        public void Dispose()
        {
            // Stopping makes AcceptTcpClient throw, which ends the loop. The callback is then
            // cleared so later requests use default validation.
            listener.Stop();
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }

    static class Support
    {
        public static string TempDir()
        {
            // The N format gives 32 hex digits without dashes, so each call makes a new folder.
            string d = Path.Combine(Path.GetTempPath(), "drt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        public static byte[] Zip(string entry, byte[] content)
        {
            var ms = new MemoryStream();
            // The archive's closing records are written when the zip stream is disposed, so the
            // bytes are read only after the using block.
            using (var zip = new ZipOutputStream(ms))
            {
                zip.PutNextEntry(new ZipEntry(entry));
                zip.Write(content, 0, content.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Control owned by the shared UI thread; it stays null until the first OnUiThread call
        /// creates it.
        /// </summary>
        static Control ui;

        /// <summary>Runs a WinForms job on one shared UI thread with a message loop, as the program's; fails after a minute.</summary>
        public static void OnUiThread(Action job)
        {
            // The lock keeps two callers from starting two UI threads.
            lock (typeof(Support))
            {
                if (ui == null)
                {
                    var ready = new ManualResetEvent(false);
                    // Reading Handle forces the window handle to exist before ready is set,
                    // because BeginInvoke needs it. Application.Run then keeps the message loop
                    // going for later jobs.
                    var t = new Thread(() => { ui = new Control(); ui.CreateControl(); var h = ui.Handle; ready.Set(); Application.Run(); });
                    // WinForms controls need a single-threaded apartment; as a background thread,
                    // it does not keep the process alive.
                    t.SetApartmentState(ApartmentState.STA);
                    t.IsBackground = true;
                    t.Start();
                    ready.WaitOne();
                }
            }
            Exception error = null;
            var done = new ManualResetEvent(false);
            ui.BeginInvoke(new Action(() =>
            {
                // The exception is stored and rethrown on the caller's thread, wrapped, after done
                // is set.
                try { job(); } catch (Exception e) { error = e; }
                done.Set();
            }));
            if (!done.WaitOne(TimeSpan.FromSeconds(60))) throw new TimeoutException("UI job did not finish");
            if (error != null) throw new Exception("UI job failed", error);
        }
    }
}
