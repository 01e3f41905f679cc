// Stand-in for the Unity engine's assets and devices: textures and materials carry names (missing art
// is a blank named placeholder), renderers, lights, lightmaps, particle systems and meshes hold the
// values the scripts set, Resources.Load gives placeholders, and WWW/WWWForm do real HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
            foreach (KeyValuePair<string, Vector2> o in source.offsets) offsets[o.Key] = o.Value;
        }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
        }
    }

    /// <summary>As in Unity, reading material or materials gives this renderer its own copies.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; instanced = false; }
        }
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } }
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterials = sharedMaterials.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    instanced = true;
                }
                return sharedMaterials;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class LightProbes : Object { }

    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
        public static LightProbes lightProbes;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public int maxParticles;
    }

    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        Vector2[] _uv = new Vector2[0];
        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public static class Resources
    {
        /// <summary>No art ships with the stand-in: every load gives a blank placeholder named by its path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Never null here. Unity's Resources.Load gives null when no asset exists at the path.
            Object o = systemTypeInstance == typeof(Texture2D) ? new Texture2D(1, 1)
                     : (Object)Activator.CreateInstance(systemTypeInstance);
            o.name = path;
            return o;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>A real HTTP request, GET or (with a form) POST, that a coroutine can wait for.</summary>
    public class WWW : YieldInstruction
    {
        /// <summary>
        /// Requests give up after ten seconds here. Unity's WWW has no timeout and waits as long as
        /// the connection does.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        string failure;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            Engine.Log("WWW " + (form == null ? "GET " : "POST ") + url);
            request = Send(url, form);
        }

        async Task<string> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await r.Content.ReadAsStringAsync();
                if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                return body;
            }
            catch (Exception e) { failure = e.Message; return ""; }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result : ""; } }
        public string error { get { return isDone ? failure : null; } }
    }
}
