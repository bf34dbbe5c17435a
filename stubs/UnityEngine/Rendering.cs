// Stand-in for Unity's rendering components (Renderer, MeshRenderer, MeshFilter, Camera,
// ParticleSystem, TextMesh) and assets (Material, Shader, TextAsset). Nothing is drawn: the start
// program prints what shows.
using System.Linq;

namespace UnityEngine
{
    public class Material : Object { }

    public class Shader : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        // The mesh's own box, before position and scale; the scene sets it where a size matters.
        public Bounds localBounds { get; set; }

        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(s, localBounds.center),
                                  Collider.Abs(Vector3.Scale(s, localBounds.size)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public bool richText { get; set; } = true;
    }

    // An orthographic camera whose transform is the lower-left corner of its view, one world
    // unit a screen pixel.
    public class Camera : Behaviour
    {
        public int pixelWidth { get; set; } = 640;
        public int pixelHeight { get; set; } = 480;

        public static Camera main
        {
            get
            {
                return EngineLoop.FindObjectsOfType(typeof(Camera)).Cast<Camera>()
                                 .FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(d.x / pixelWidth, d.y / pixelHeight, d.z);
        }
    }

    // A burst lasts `duration` seconds of game time after Play, or for ever while it loops.
    public class ParticleSystem : Component
    {
        private float playedAt;
        private bool playing;

        public bool loop { get; set; }
        public float duration { get; set; } = 0.5f;
        public float playbackSpeed { get; set; } = 1;
        public bool isPlaying { get { return IsAlive(); } }

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public void Clear() { }

        public bool IsAlive()
        {
            return playing && (loop || (Time.time - playedAt) * playbackSpeed < duration);
        }
    }
}
