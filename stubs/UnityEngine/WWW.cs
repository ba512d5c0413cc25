// Stand-in for Unity (not the engine itself): WWW as a real HTTP GET, scene loading that only
// logs the scene, and the two UI components the game fills.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Yield it from a coroutine to wait until it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;

        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            request = Get(url);
        }

        async Task Get(string url)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }
    }

    public class AsyncOperation
    {
        readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public bool isDone { get; private set; }

        /// <summary>The scene counts as loaded, and is logged, once activation is allowed.</summary>
        public bool allowSceneActivation
        {
            set
            {
                if (value && !isDone)
                {
                    isDone = true;
                    Debug.Log("Scene loaded: " + scene);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
