// Stands in for the game's update server, from which the update check downloads its text (DownloadString), which
// can't be had here: a small HTTP server on 127.0.0.1 that serves the files of a folder; any other path is not
// found.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UpdateServer
{
    public class UpdateFileServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _folder;

        public UpdateFileServer(string folder)
        {
            _folder = Path.GetFullPath(folder);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(Serve);
        }

        public string BaseUrl { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var file = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                var found = file.StartsWith(_folder + Path.DirectorySeparatorChar) && File.Exists(file);
                var body = found ? File.ReadAllBytes(file) : new byte[0];
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
