// Stand-in for the Unity engine (WWW): not the real engine.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A real HTTP GET (or file:// read) run in the background; yielding it waits until it is done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        volatile bool finished;
        byte[] data;
        string err;

        public WWW(string url)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                        data = File.ReadAllBytes(new Uri(url).LocalPath);
                    else
                    {
                        using (HttpResponseMessage r = await client.GetAsync(url))
                        {
                            data = await r.Content.ReadAsByteArrayAsync();
                            if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e) { err = e.GetBaseException().Message; data = new byte[0]; }
                finally { finished = true; }
            });
        }

        public bool isDone { get { return finished; } }
        public override bool keepWaiting { get { return !finished; } }
        public string error { get { return finished ? err : null; } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(4, 4, TextureFormat.RGBA32, false);
                if (finished && data != null) t.LoadImage(data);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) { if (finished && data != null) tex.LoadImage(data); }

        /// <summary>
        /// The body is empty here, so a running request goes on and nothing is released, unlike
        /// Unity, where Dispose aborts a download still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
