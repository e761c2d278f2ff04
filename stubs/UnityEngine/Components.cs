// Stand-in for the Unity engine (UnityEngine): Camera, 2D colliders without physics, renderers, Animator, AudioSource and the assets Sprite, Texture2D, Material, AudioClip; not the real engine.
using System;

namespace UnityEngine
{
    /// <summary>An orthographic camera over a fixed 1280x720 screen: world = position + (px - 640, py - 360) / 360 x orthographicSize.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>The first active and enabled camera.</summary>
        public static Camera main
        {
            get
            {
                // Any enabled camera on an active object can be returned here, whatever its tag,
                // and the first one in the live list wins; Unity's Camera.main only returns an
                // enabled camera tagged MainCamera.
                foreach (GameObject go in Lifecycle.s_live)
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in go.m_components)
                    {
                        Camera cam = c as Camera;
                        if ((object)cam != null && cam.m_enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            // Camera rotation, the viewport rect and the real screen size are all ignored. With
            // the default size of 5 on the 1280x720 screen, k is 5 / 360, so pixel (1000, 360)
            // maps to world x = position.x + 360 × 5 / 360 = position.x + 5.
            float k = orthographicSize / (Screen.height / 2f);
            return new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - Screen.height / 2f) * k, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float k = orthographicSize == 0f ? 0f : (Screen.height / 2f) / orthographicSize;
            return new Vector3(Screen.width / 2f + (position.x - p.x) * k, Screen.height / 2f + (position.y - p.y) * k, position.z - p.z);
        }
    }

    /// <summary>No physics: bounds follow the transform (center = world position + offset).</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); }
        }

        public bool OverlapPoint(Vector2 point)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            Bounds b = bounds;
            Vector3 lo = b.min, hi = b.max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y;
        }
    }

    /// <summary>A box of size x world scale around the world position + offset.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + (Vector3)offset;
                // The box stays aligned to the axes even when the transform is rotated; in Unity
                // the bounds of a rotated box enclose its turned corners.
                return new Bounds(new Vector3(c.x, c.y, c.z), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [NonSerialized]
        private Material m_material;

        /// <summary>This renderer's own material (made on first use).</summary>
        public Material material
        {
            get
            {
                if ((object)m_material == null)
                {
                    // This makes a fresh default material named after the renderer; Unity instead
                    // copies the shared material and names the copy after that material plus "
                    // (Instance)".
                    m_material = new Material();
                    m_material.name = name + " (Instance)";
                }
                return m_material;
            }
            set { m_material = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Material()
        {
            name = "Default-Material";
        }

        /// <summary>
        /// The offset is dropped here, unlike Unity, which stores it so that GetTextureOffset and
        /// mainTextureOffset return it.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
        }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum SpriteMeshType
    {
        FullRect = 0,
        Tight = 1
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;

        public virtual int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual int height
        {
            get { return m_height; }
            set { m_height = value; }
        }
    }

    /// <summary>A blank texture (no pixels are kept).</summary>
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D m_texture;
        private Rect m_rect;
        internal bool m_packed;

        private Sprite()
        {
        }

        /// <summary>
        /// The pivot, pixelsPerUnit, extrude and meshType arguments are ignored, so this sprite has
        /// no pivot or size in world units; Unity applies them when it builds the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            Sprite s = new Sprite();
            s.m_texture = texture;
            s.m_rect = rect;
            s.name = (object)texture != null ? texture.name : "";
            return s;
        }

        public Texture2D texture
        {
            get { return m_texture; }
        }

        public Rect rect
        {
            get { return m_rect; }
        }

        public Rect textureRect
        {
            get { return m_rect; }
        }

        public bool packed
        {
            get { return m_packed; }
        }
    }

    public sealed class AudioClip : Object
    {
    }

    /// <summary>Records the state it is asked to play; Play(name) is kept in `playing`.</summary>
    public class Animator : Behaviour
    {
        public string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }
    }

    /// <summary>Prints "[sound] CLIP" when it plays; a clip that does not loop has stopped by the next frame.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        [NonSerialized]
        private bool m_playing;
        [NonSerialized]
        private int m_playFrame = -1;

        public bool isPlaying
        {
            get { return m_playing && (loop || Time.frameCount == m_playFrame); }
        }

        public void Play()
        {
            if (Object.IsNull(clip))
            {
                return;
            }
            Console.WriteLine("[sound] " + clip.name);
            m_playing = true;
            m_playFrame = Time.frameCount;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
