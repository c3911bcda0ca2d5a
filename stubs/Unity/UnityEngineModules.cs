// Stand-in for Unity's modules that the scripts use: UnityEngine.UI (Image, Text, Slider),
// UnityEngine.Events (UnityAction, UnityEvent), UnityEngine.SceneManagement (the active scene's name)
// and UnityEngine.Networking (UnityWebRequest, which really sends its request over HTTP).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Cysharp.Threading.Tasks;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Stores any value as given; Unity's Slider clamps it to its range and raises
        /// onValueChanged.
        /// </summary>
        public float value { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                Engine.Guard(() => listener());
            }
        }

        public override string ToString()
        {
            return listeners.Count + " listener(s)";
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string activeScene;

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        internal static void SetActiveScene(string name)
        {
            activeScene = name;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandlerRaw
    {
        internal readonly byte[] data;

        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandlerBuffer
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation
    {
        private readonly UniTask next;

        internal UnityWebRequestAsyncOperation(UniTask next)
        {
            this.next = next;
        }

        public UniTask.Awaiter GetAwaiter()
        {
            return next.GetAwaiter();
        }
    }

    public class UnityWebRequest
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public UploadHandlerRaw uploadHandler { get; set; }
        public DownloadHandlerBuffer downloadHandler { get; set; }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        // Sends at once; the caller's await resumes on the next frame.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null) request.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value)) request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                // client.Send blocks the frame until the response comes or the 10-second timeout
                // passes. A failure is only logged and leaves the download text as it was, whereas
                // Unity sends in the background and reports the error on the request.
                using (var response = client.Send(request))
                {
                    var body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (downloadHandler != null) downloadHandler.text = Encoding.UTF8.GetString(body);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(method + " " + url + ": " + e.GetBaseException().Message);
            }
            return new UnityWebRequestAsyncOperation(UniTask.NextFrame());
        }
    }
}
