// Stand-in for the Unity engine's components and devices: renderers and materials (nothing is
// drawn), collider, camera, animator, the speaker (prints what it plays), the phone's Android
// activity (prints what it is asked and answers nothing) and WWW (a real HTTP GET).
using System.Net.Http;

namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
    }

    public class Texture2D : Object
    {
        public byte[] data;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        /// <summary>Each clone gets its own copies, as renderer.material does in Unity.</summary>
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 4f;
        public float aspect = 0.6f;
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public class AudioClip : Object { }

    /// <summary>The speaker: one line per play with the clip's name, nothing while muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public void Play() { if (!mute && clip != null) Debug.Log("audio: " + clip.name); }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (!mute && clip != null) Debug.Log("audio: " + clip.name); }
    }

    /// <summary>The phone's activity is a device and is not rebuilt: calls are printed and answer nothing.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Debug.Log(("android: " + methodName + " " + string.Join(" ", args)).TrimEnd());
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : new() { return new T(); }
    }

    /// <summary>A real GET of its URL, made at once; yield return on it goes on at the next frame.</summary>
    public class WWW
    {
        private static readonly HttpClient http = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
        public string error;
        public Texture2D texture;

        public WWW(string url)
        {
            try
            {
                HttpResponseMessage response = http.GetAsync(url).GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                else texture = new Texture2D { name = url, data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult() };
            }
            catch (System.Exception e)
            {
                error = e.Message;
            }
        }
    }
}
