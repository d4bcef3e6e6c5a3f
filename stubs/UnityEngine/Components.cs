// Stand-in for the Unity engine's built-in components and assets: GUI textures, cameras, colliders and
// physics, animation, audio, particles, renderers and textures. Drawing and sound are lines of the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, LowerLeft }
    public enum TextAlignment { Left, Center, Right }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes a PNG file's bytes; the size comes from its header.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG bytes are accepted, and only the width and height are read from the header;
            // Unity's LoadImage also takes JPG and loads the pixels.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material materialValue;
        public Material material
        {
            get { return materialValue ?? (materialValue = new Material { name = name }); }
            set { materialValue = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;

        /// <summary>Whether a screen point falls on the texture: its pixel inset, placed by the transform as a screen fraction.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = pixelInset;
            r.x += transform.position.x * Screen.width;
            r.y += transform.position.y * Screen.height;
            return r.Contains(screenPosition);
        }
    }

    public class GUIText : GUIElement
    {
        public string text;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
        {
            Debug.Log("Graphics.DrawTexture " + texture.name + " " + screenRect + " uv " + sourceRect);
        }
    }

    /// <summary>
    /// Immediate-mode GUI with a plain layout: each script's controls are placed from the screen's top-left
    /// corner (GUI y runs down), each below the last, side by side between BeginHorizontal and EndHorizontal,
    /// each sized from its text at CharWidth pixels a character and LineHeight pixels a line. A label is
    /// drawn as a log line; a button is true in the frame the left mouse button is released over it.
    /// </summary>
    public static class GUILayout
    {
        const float CharWidth = 7, LineHeight = 20;
        static float x, y, rowHeight;
        static bool horizontal;

        internal static void Begin() { x = y = 0; horizontal = false; }

        static Rect Place(string text)
        {
            string[] lines = text.Split('\n');
            Rect room = new Rect(x, y, lines.Max(l => l.Length) * CharWidth, lines.Length * LineHeight);
            if (horizontal)
            {
                x += room.width;
                rowHeight = Math.Max(rowHeight, room.height);
            }
            else y += room.height;
            return room;
        }

        public static void Label(string text)
        {
            Place(text);
            Debug.Log("GUILayout.Label " + text);
        }

        public static bool Button(string text)
        {
            Debug.Log("GUILayout.Button " + text);
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            return Place(text).Contains(mouse) && Input.MouseReleased(0);
        }

        public static void BeginHorizontal()
        {
            horizontal = true;
            rowHeight = 0;
        }

        public static void EndHorizontal()
        {
            horizontal = false;
            x = 0;
            y += rowHeight;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            // The first enabled camera found is returned, whatever its tag; Unity's Camera.main
            // takes the first enabled camera tagged MainCamera.
            get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled); }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }
        float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = orthographic ? orthographicSize : p.z * Tan;
            return new Vector3(0.5f + p.x / (2 * h * Aspect), 0.5f + p.y / (2 * h), p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : position.z * Tan;
            Vector3 p = new Vector3((position.x - 0.5f) * 2 * h * Aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * p;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = new Vector3(position.x / Screen.width, position.y / Screen.height, nearClipPlane);
            Vector3 near = ViewportToWorldPoint(v);
            if (orthographic) return new Ray(near, transform.forward);
            return new Ray(transform.position, near - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual bool Overlaps(Collider other) { return false; }
        internal virtual bool Cast(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i & 1, i >> 1 & 1, i >> 2 & 1) * 2 - Vector3.one));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
            }
        }

        internal override bool Overlaps(Collider other)
        {
            // Boxes are compared by the world-aligned bounds of their eight transformed corners,
            // so rotated boxes can overlap here where Unity, which tests the oriented boxes, finds
            // no overlap. A non-box collider never overlaps.
            if (!(other is BoxCollider box)) return false;
            Bounds(out Vector3 amin, out Vector3 amax);
            box.Bounds(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        internal override bool Cast(Ray ray, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside a box hits it at distance 0; Unity's raycasts do not detect
            // colliders that contain the ray's origin.
            distance = near;
            return near <= far;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 velocity;

        /// <summary>
        /// Mass is ignored, as if every body weighed 1; Unity's AddForce divides the force by the
        /// body's mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Engine.FixedStep; }
    }

    /// <summary>Moves rigid bodies each fixed step and raises trigger events between overlapping colliders.</summary>
    public static class Physics
    {
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static List<T> Live<T>() where T : Component
        {
            return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();
        }

        internal static void Clear() { touching.Clear(); }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += Vector3.down * (9.81f * dt);
                body.transform.position += body.velocity * dt;
            }
        }

        internal static void Triggers()
        {
            List<Collider> all = Live<Collider>().Where(c => c.enabled).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j])) now.Add(Tuple.Create(all[i], all[j]));
            foreach (Tuple<Collider, Collider> pair in now.Except(touching).ToList()) Send("OnTriggerEnter", pair);
            foreach (Tuple<Collider, Collider> pair in touching.Except(now).ToList())
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy) Send("OnTriggerExit", pair);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(string message, Tuple<Collider, Collider> pair)
        {
            if (pair.Item1) pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            if (pair.Item2) pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Live<Collider>())
                if (c.enabled && c.Cast(ray, out float d) && d < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
            return hitInfo.collider != null;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1;
        public float length;
        public AnimationClip clip;
    }

    /// <summary>Clips are added by the host with their lengths; one state a clip, and one playing at a time.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length, clip = clip };
        }

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        /// <summary>
        /// IsPlaying stays true for the last played clip until another one is played, whereas
        /// Unity's turns false when a clip that does not loop ends; CrossFade here switches at
        /// once, without blending.
        /// </summary>
        public bool IsPlaying(string name) { return playing == name; }

        public bool Play(string name)
        {
            if (this[name] == null)
            {
                Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            playing = name;
            return true;
        }

        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("AudioSource.PlayClipAtPoint " + (clip == null ? "none" : clip.name));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
    }
}
