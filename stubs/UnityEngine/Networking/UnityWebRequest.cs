// Stand-in for Unity's UnityEngine.Networking web requests: SendWebRequest performs a real HTTP request with
// System.Net.Http in the background; its operation's isDone turns true when the request has finished.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest.isDone; } }
    }

    /// <summary>
    /// The class is not IDisposable here as Unity's is, so using blocks around a request do not
    /// compile.
    /// </summary>
    public class UnityWebRequest
    {
        static readonly System.Net.Http.HttpClient s_Client = new System.Net.Http.HttpClient();

        public string url, method;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        volatile bool m_Done;

        public UnityWebRequest(string url, string method)
        {
            this.url = url; this.method = method;
        }

        public bool isDone { get { return m_Done; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call starts another request on the same object and overwrites its results.
            // Unity throws when a request is sent twice.
            Task.Run(Run);
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        async Task Run()
        {
            try
            {
                var req = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null && uploadHandler.data != null) req.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var h in m_Headers)
                {
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using (var resp = await s_Client.SendAsync(req))
                {
                    var body = await resp.Content.ReadAsByteArrayAsync();
                    responseCode = (long)resp.StatusCode;
                    if (downloadHandler != null) downloadHandler.data = body;
                    if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_Done = true;
        }
    }
}
