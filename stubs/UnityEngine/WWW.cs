// Stand-in for the Unity engine (UnityEngine): WWW, reading file:// and http(s) URLs on a background task. Nothing is drawn or heard.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Starts a thread-pool download as soon as it is built: file URLs are read from disk, http and
    /// https share one HttpClient with a 30-second timeout, and anything else ends with an error
    /// string. Fetch sets the volatile m_Done only after bytes or error, and the getters hide both
    /// until then. Unlike Unity's WWW, it has no Dispose.
    /// </summary>
    public sealed class WWW
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;
        private Texture2D m_Texture;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(url));
        }

        internal string url { get; private set; }

        public bool isDone
        {
            get { return m_Done; }
        }

        // Null until done, and when the download succeeded.
        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // A texture holding the downloaded bytes; null while loading or after a failure.
        public Texture2D texture
        {
            get
            {
                if (!m_Done || m_Error != null)
                {
                    return null;
                }
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        private async Task Fetch(string address)
        {
            try
            {
                Uri uri;
                if (!Uri.TryCreate(address, UriKind.Absolute, out uri))
                {
                    m_Error = "<url> malformed";
                }
                else if (uri.IsFile)
                {
                    if (File.Exists(uri.LocalPath))
                    {
                        m_Bytes = File.ReadAllBytes(uri.LocalPath);
                    }
                    else
                    {
                        m_Error = "Couldn't open file " + uri.LocalPath;
                    }
                }
                else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    using (HttpResponseMessage response = await s_Client.GetAsync(uri).ConfigureAwait(false))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }
                        else
                        {
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    m_Error = "Unsupported URL";
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }
    }
}
