// Stands in for the Unity engine: WWW, a web request that a coroutine waits on, and WWWForm, its form data.
// The request is really sent, with HttpClient.
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IEnumerator
    {
        static readonly HttpClient Client = new HttpClient();
        readonly Task<string> _request;

        public WWW(string url) : this(url, null, null)
        {
        }

        /// <summary>
        /// Posts postData with the given headers; with no data it is a GET.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _request = Send(url, postData, headers);
        }

        /// <summary>
        /// The body once the request succeeded; empty while it runs or when it failed.
        /// </summary>
        public string text
        {
            get { return _request.IsCompletedSuccessfully ? _request.Result : ""; }
        }

        /// <summary>
        /// Why the request failed, or null.
        /// </summary>
        public string error
        {
            get { return _request.IsFaulted ? _request.Exception.GetBaseException().Message : null; }
        }

        /// <summary>
        /// A coroutine that yields this waits while the request runs.
        /// </summary>
        public bool MoveNext()
        {
            return !_request.IsCompleted;
        }

        public object Current
        {
            get { return null; }
        }

        public void Reset()
        {
        }

        static async Task<string> Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            var response = await Client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }

    /// <summary>
    /// Text fields, sent URL-encoded.
    /// </summary>
    public class WWWForm
    {
        readonly List<string> _fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            _fields.Add(System.Uri.EscapeDataString(fieldName) + "=" + System.Uri.EscapeDataString(value));
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", _fields)); }
        }
    }
}
