/*
 * Blocking HTTP helper for share_control's threads: OpenPostUrl posts a form URL-encoded and
 * returns the response body's bytes (a failed request throws on the calling thread), JsonToDict
 * gives a JSON object's top-level values as strings, GetContent decodes a body.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace HttpClient
{
    public class HttpClients
    {
        private static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();

        public byte[] OpenPostUrl(string url, Dictionary<string, string> headers, Dictionary<string, string> form)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new FormUrlEncodedContent(form);
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> kv in headers)
                    {
                        request.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                }
                using (HttpResponseMessage response = client.Send(request))
                {
                    return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
        }

        public Dictionary<string, string> JsonToDict(string text)
        {
            return ZalrelixNetworkCheck.JsonStringToDictionary(text);
        }
    }

    public static class HttpClientExtensions
    {
        public static string GetContent(this byte[] bytes, string encoding)
        {
            return Encoding.GetEncoding(encoding).GetString(bytes);
        }
    }
}
