// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through System.Net.Http (and file://
// reads), done on a background task; a coroutine that yields a WWW waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        internal readonly List<(string field, byte[] data, string fileName, string mimeType)> m_Files = new List<(string, byte[], string, string)>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Files.Add((fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }

        // As Unity: url-encoded fields, or multipart/form-data when binary data was added.
        internal HttpContent ToContent()
        {
            if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
            string boundary = Guid.NewGuid().ToString("N");
            MultipartFormDataContent content = new MultipartFormDataContent(boundary);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data; boundary=" + boundary);
            foreach (KeyValuePair<string, string> f in m_Fields)
            {
                StringContent part = new StringContent(f.Value, Encoding.UTF8);
                part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + f.Key + "\"" };
                content.Add(part);
            }
            foreach (var file in m_Files)
            {
                ByteArrayContent part = new ByteArrayContent(file.data);
                part.Headers.ContentType = new MediaTypeHeaderValue(file.mimeType);
                part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + file.field + "\"", FileName = "\"" + file.fileName + "\"" };
                content.Add(part);
            }
            return content;
        }
    }

    public sealed class WWW
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly string m_Url;
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        Texture2D m_Texture;
        AssetBundle m_AssetBundle;

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            HttpContent content = form == null ? null : form.ToContent();
            Task.Run(() => Fetch(content));
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version is ignored and nothing is cached, so every call downloads again, whereas
            // Unity caches asset bundles by URL and version.
            return new WWW(url);
        }

        void Fetch(HttpContent content)
        {
            try
            {
                Uri uri = new Uri(m_Url);
                if (uri.IsFile)
                {
                    m_Bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                HttpRequestMessage request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, uri);
                request.Content = content;
                using (HttpResponseMessage response = s_Client.Send(request))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        response.Content.ReadAsStream().CopyTo(ms);
                        m_Bytes = ms.ToArray();
                    }
                    if (!response.IsSuccessStatusCode)
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
                if (m_Bytes == null) m_Bytes = new byte[0];
            }
            finally
            {
                if (m_Bytes == null) m_Bytes = new byte[0];
                m_Done = true;
            }
        }

        public string url { get { return m_Url; } }

        public bool isDone { get { return m_Done; } }

        // Null on success; the failure or the HTTP status otherwise.
        public string error { get { return m_Done ? m_Error : null; } }

        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }

        public string text { get { return m_Done ? TextAsset.DecodeText(m_Bytes) : ""; } }

        public int size { get { return m_Done ? m_Bytes.Length : 0; } }

        public Texture2D texture
        {
            get
            {
                if (!m_Done) return null;
                if (m_Texture == null) m_Texture = new Texture2D(m_Bytes);
                return m_Texture;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                if ((object)m_AssetBundle == null) m_AssetBundle = AssetBundle.FromBytes(m_Bytes);
                return m_AssetBundle;
            }
        }
    }
}
