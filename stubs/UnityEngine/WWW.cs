// Stands in for Unity's WWW: a real HTTP GET run in the background. isDone turns true when the
// answer (or a failure) is in; text is the answer's body, empty on failure (the failure is logged
// on the game's thread when it is seen). A coroutine that yields it waits until it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool m_done;
        string m_text = "";
        string m_error;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await s_client.GetAsync(url))
                    {
                        string body = await r.Content.ReadAsStringAsync();
                        if (r.IsSuccessStatusCode) m_text = body;
                        else m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_error = e.Message;
                }
                m_error = m_error == null ? null : "WWW " + url + ": " + m_error;
                m_done = true;
            });
        }

        public bool isDone
        {
            get
            {
                if (!m_done) return false;
                if (m_error != null) { Debug.LogWarning(m_error); m_error = null; }
                return true;
            }
        }

        public string text { get { return isDone ? m_text : ""; } }

        public override bool keepWaiting { get { return !isDone; } }
    }
}
