// Stand-in for UnityEngine (the Unity engine): a web request over real HTTP; Host.UrlRedirects may send it elsewhere.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Runs in the background; a coroutine that yields it waits until isDone. The frame loop
    /// lets a request finish before the next frame, so it is always done one frame later.
    /// </summary>
    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        #region Public Members

        public WWW(string url) : this(url, null, null)
        {
        }

        /// <summary>
        /// POST when postData is given, else GET; a header X-HTTP-Method-Override sends that
        /// method instead (PUT, DELETE).
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = Host.Redirect(url);
            headers = headers == null ? null : new Dictionary<string, string>(headers);
            lock (Host.s_requests)
            {
                Host.s_requests.Add(Task.Run(() => Send(postData, headers)));
            }
        }

        /// <summary>Downloads the bundle's bytes (no cache is kept).</summary>
        public static UnityEngine.WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public string url { get; }

        public bool isDone { get { return m_isDone; } }

        /// <summary>Null on success; "HTTP status reason" for an error status, or the failure's message.</summary>
        public string error { get { return m_isDone ? m_error : null; } }

        public byte[] bytes { get { return m_isDone ? m_bytes : null; } }

        public string text { get { return m_isDone && m_bytes != null ? Encoding.UTF8.GetString(m_bytes) : ""; } }

        public UnityEngine.AssetBundle assetBundle
        {
            get
            {
                if (m_assetBundle == null && m_isDone && m_error == null)
                {
                    m_assetBundle = new AssetBundle(text.Trim());
                }
                return m_assetBundle;
            }
        }

        public override bool keepWaiting { get { return !m_isDone; } }

        public void Dispose()
        {
        }

        #endregion

        #region Private Members

        private const string METHOD_OVERRIDE = "X-HTTP-Method-Override";

        private static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        private volatile bool m_isDone;
        private string m_error;
        private byte[] m_bytes;
        private AssetBundle m_assetBundle;

        private async Task Send(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                    }
                    foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
                    {
                        if (header.Key == METHOD_OVERRIDE)
                        {
                            request.Method = new HttpMethod(header.Value);
                        }
                        if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        {
                            request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await s_client.SendAsync(request))
                    {
                        m_bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            m_error = "HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            finally
            {
                m_isDone = true;
            }
        }

        #endregion
    }
}
