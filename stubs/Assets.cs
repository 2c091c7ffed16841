// Stand-in for Unity's rendering and sound components: Material, Shader, Renderer, LineRenderer,
// TextMesh, AudioSource and AudioClip. Nothing is drawn or played; they keep their state.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color;
        public Shader shader;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; shader = source.shader; }
        public void CopyPropertiesFromMaterial(Material mat) => color = mat.color;
        public override string ToString() => name + " " + color + " " + shader?.name;
    }

    public class Renderer : Component
    {
        bool own;
        public Material sharedMaterial;
        /// <summary>The first read gives this renderer its own copy of its shared material.</summary>
        public Material material
        {
            get
            {
                if (!own) sharedMaterial = sharedMaterial is null ? new Material() : new Material(sharedMaterial);
                own = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; own = true; }
        }
        internal override void Copied() => own = false;
    }

    public class LineRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
