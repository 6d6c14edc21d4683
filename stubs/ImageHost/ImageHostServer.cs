// Stands in for the image host the game uploads GIF frames to (ImgurUpload posts to an Imgur-style upload API,
// which can't be had here): a small HTTP server on 127.0.0.1. It accepts an upload (a form whose "image" field is
// the base64 image, sent with a "Client-ID" authorisation), keeps the bytes and answers with a link that serves
// them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ImageHost
{
    /// <summary>
    /// Acts as a local image host on a free loopback port: Handle keeps the base64 "image" field of
    /// a form posted to /upload under a numbered id and answers with Imgur-style JSON. The JSON's
    /// link, BaseUrl plus id plus ".png", is served back as image/png on GET, and anything else
    /// gets 404.
    /// </summary>
    public class ImageHostServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();

        public ImageHostServer()
        {
            var port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(Serve);
        }

        public string BaseUrl { get; private set; }

        /// <summary>
        /// Where an image is posted.
        /// </summary>
        public string UploadUrl { get { return BaseUrl + "upload"; } }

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
                Handle(context);
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == "/upload")
            {
                var auth = request.Headers["Authorization"];
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var image = Field(body, "image");
                // The Client-ID value itself is never checked, so any value after the prefix is
                // accepted, unlike Imgur, which rejects an unregistered client.
                if (auth == null || !auth.StartsWith("Client-ID ") || image == null)
                {
                    Reply(context, 400, "application/json", "{\"success\":false,\"status\":400}");
                    return;
                }
                byte[] bytes;
                try
                {
                    bytes = Convert.FromBase64String(image);
                }
                catch (FormatException)
                {
                    Reply(context, 400, "application/json", "{\"success\":false,\"status\":400}");
                    return;
                }
                string id;
                lock (_images)
                {
                    id = "img" + (_images.Count + 1);
                    _images[id] = bytes;
                }
                Reply(context, 200, "application/json", "{\"data\":{\"id\":\"" + id + "\",\"link\":\"" + BaseUrl + id + ".png\"},\"success\":true,\"status\":200}");
                return;
            }
            byte[] stored = null;
            if (request.HttpMethod == "GET" && path.EndsWith(".png"))
            {
                lock (_images) _images.TryGetValue(path.Substring(1, path.Length - 5), out stored);
            }
            if (stored == null)
            {
                Reply(context, 404, "text/plain", "not found");
                return;
            }
            Reply(context, 200, "image/png", stored);
        }

        static string Field(string form, string name)
        {
            foreach (var pair in form.Split('&'))
            {
                var parts = pair.Split('=');
                if (parts.Length == 2 && Uri.UnescapeDataString(parts[0]) == name) return Uri.UnescapeDataString(parts[1].Replace('+', ' '));
            }
            return null;
        }

        static void Reply(HttpListenerContext context, int status, string type, string text)
        {
            Reply(context, status, type, Encoding.UTF8.GetBytes(text));
        }

        static void Reply(HttpListenerContext context, int status, string type, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
