// Stand-in for the Unity engine: colliders, camera, rendering, audio and animation components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
        /// <summary>
        /// A base collider never reports a hit here, unlike Unity, which tests the point against
        /// the shape.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                var t = transform;
                Vector3 min = Vector3.one * float.MaxValue, max = -min;
                for (int i = 0; i < 4; i++)
                {
                    var c = t.TransformPoint(new Vector3(offset.x + ((i & 1) - 0.5f) * size.x, offset.y + ((i >> 1) - 0.5f) * size.y, 0));
                    min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), 0);
                    max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), 0);
                }
                min.z = max.z = t.position.z;
                var b = new Bounds();
                b.SetMinMax(min, max);
                return b;
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            if (!enabled || !go.Live) return false;
            var l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Math.Abs(l.x - offset.x) <= size.x / 2 && Math.Abs(l.y - offset.y) <= size.y / 2;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { foreach (var b in EngineHost.behaviours) if (b is Camera c && c.isOn) return c; return null; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            float k = orthographicSize * 2 / Screen.height;
            return new Vector3(c.x + (s.x - Screen.width / 2f) * k, c.y + (s.y - Screen.height / 2f) * k, c.z + s.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            float k = Screen.height / (orthographicSize * 2);
            return new Vector3((w.x - c.x) * k + Screen.width / 2f, (w.y - c.y) * k + Screen.height / 2f, w.z - c.z);
        }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 1 s here, unlike Unity, where length is the clip's own duration.
        /// </summary>
        public float length => 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] float end = float.NegativeInfinity;

        public bool isPlaying => Time.time < end;
        public void Play() => Sound(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Sound(clip);
        public void Stop() => end = float.NegativeInfinity;

        void Sound(AudioClip c)
        {
            if (!c || !isOn) return;
            Console.WriteLine("sound: " + c.name);
            end = Math.Max(end, Time.time + c.length);
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        internal struct ClipEvent { public string name, method; public float delay; public object arg; }

        internal ClipEvent[] events = new ClipEvent[0];
        [NonSerialized] float last = float.NaN;
        [NonSerialized] readonly List<(float at, ClipEvent e)> pending = new List<(float, ClipEvent)>();
        public string state { get; private set; }

        public void SetTrigger(string name) => Go(name);
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => Go(stateName);
        public void SetBool(string name, bool value) { }
        public bool IsInTransition(int layerIndex) => false;
        /// <summary>
        /// normalizedTime here is the seconds since the last Play or SetTrigger (MaxValue before
        /// any), unlike Unity, where it is the fraction of the clip played.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = float.IsNaN(last) ? float.MaxValue : Time.time - last };

        void Go(string name)
        {
            state = name;
            last = Time.time;
            pending.Clear();
            foreach (var e in events) if (e.name == name) pending.Add((last + e.delay, e));
        }

        internal void Tick()
        {
            foreach (var p in pending.ToArray())
                if (p.at <= Time.time + 1e-4f && pending.Remove(p)) go.SendMessage(p.e.method, p.e.arg);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
