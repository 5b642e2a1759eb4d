// Stand-in for the Unity engine's components and assets that the scripts use: 2D colliders whose
// bounds follow the transform (UnityHost sends their trigger messages), and audio, particles,
// animators, renderers, materials, lights, cameras, textures, the UI types (UnityEngine.UI),
// pointer events (UnityEngine.EventSystems) and the audio mixer (UnityEngine.Audio). No picture or
// sound is made: each of these only keeps and reports the state it was given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        protected virtual Vector3 LocalSize => Vector3.zero;
        public Bounds bounds
        {
            get
            {
                // Rotation is ignored: the bounds come from position and scale alone, whereas
                // Unity's Collider2D.bounds is the world box around the rotated shape.
                Vector3 s = transform.lossyScale, l = LocalSize;
                Vector3 size = new Vector3(Math.Abs(l.x * s.x), Math.Abs(l.y * s.y), 0);
                return new Bounds(transform.position + Vector3.Scale(s, offset), size);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        protected override Vector3 LocalSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The radius is scaled per axis here, so the box can be wider than it is tall; Unity
        /// scales a CircleCollider2D's radius by the larger of the x and y scales.
        /// </summary>
        protected override Vector3 LocalSize => new Vector3(radius * 2, radius * 2);
    }

    public class Collider : Component { public bool isTrigger; }
    public class Rigidbody2D : Component { public bool isKinematic; }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>How many times Play() was called (the stand-in makes no sound).</summary>
        public int playCount { get; private set; }
        /// <summary>Set by Pause() on a playing source; UnPause() plays it on, Play() and Stop() end it.</summary>
        public bool isPaused { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; playCount++; }
        public void Pause() { isPaused |= isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= isPaused; isPaused = false; }
        public void Stop() => isPlaying = isPaused = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Any name is stored here, whereas Unity's Animator warns and sets nothing for a parameter
        /// its controller lacks.
        /// </summary>
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public Material material { get => mat ??= new Material(); set => mat = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh => mesh; }

    public class Light : Behaviour { public float intensity = 1f; }
    public class Camera : Behaviour { public float fieldOfView = 60f; }
    public class Canvas : Behaviour { public float planeDistance = 100f; public Camera worldCamera; }
    public class Projector : Behaviour { }
    public class TextMesh : Component { public Color color = Color.white; }
    public class Font : Object { }

    public enum TextAnchor { LowerCenter }
    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
        }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        /// <summary>
        /// Coordinates outside the texture are not clamped here, so they read another pixel or
        /// throw; Unity clamps or wraps them by the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void Apply() { }
        /// <summary>Reads the screen into the texture; nothing is rendered here, so it stays blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic { public Sprite sprite; }
    public class Text : MaskableGraphic { public string text = ""; public Font font; }
    public class Selectable : UIBehaviour { public bool interactable = true; }
    public class Button : Selectable { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Every name is accepted here and true is returned; Unity returns false for a parameter
        /// the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
