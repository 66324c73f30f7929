// Part of the stand-in for the Unity engine (not engine code): the old WWW download, made as a
// real HTTP GET through HttpClient. A coroutine that yields it resumes once it is done.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The GET starts in the constructor. Before it completes, error is null and bytes throws. A
    /// non-success status keeps the body and sets error to the code and reason, and an exception
    /// leaves empty bytes.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient s_client = new HttpClient();

        private readonly string m_url;
        private readonly Task m_task;
        private byte[] m_bytes;
        private string m_error;

        public WWW(string url)
        {
            m_url = url;
            m_task = Fetch(url);
        }

        private async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(url).ConfigureAwait(false))
                {
                    m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_bytes = new byte[0];
                m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public string url
        {
            get { return m_url; }
        }

        public bool isDone
        {
            get { return m_task.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? m_error : null; }
        }

        public byte[] bytes
        {
            get
            {
                if (!isDone)
                {
                    throw new InvalidOperationException("WWW is not ready downloading yet");
                }
                return m_bytes;
            }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
        }
    }
}
