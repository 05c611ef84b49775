// Stand-in for the Unity engine: UI components, RectTransform and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Component
    {
        /// <summary>
        /// offsetMin and offsetMax are plain fields here, unlinked to anchoredPosition and
        /// sizeDelta, unlike Unity, where they are derived from them.
        /// </summary>
        public Vector2 anchorMin, anchorMax, anchoredPosition, sizeDelta, offsetMin, offsetMax;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var c in calls.ToArray())
                try { c(); } catch (Exception e) { EngineHost.Report(e); }
        }
    }
}
