// The host's part: small helpers that create scene objects and assets the way a scene file would.
// Art is a blank placeholder (sprites, clips, fonts).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Creates scene objects, UI elements, components and placeholder assets through small
    /// chainable helpers. Obj and UI make game objects (UI's carry a RectTransform) and parent them
    /// with SetParent(parent, false), so values set later by At are local to that parent. At
    /// returns the same object for chaining, and Add attaches a component, runs an optional setter
    /// on it before the caller sees it, and returns the component (use .gameObject to keep chaining
    /// on the object). Label, Button and Camera are built from these. Clip reads its params as
    /// time/name pairs, so Clip(0.6f, 0.6f, "A", 0.6f, "B") gives two events at 0.6 s; an odd
    /// trailing item is skipped.
    /// </summary>
    public static class Build
    {
        public static GameObject Obj(string name, Transform parent = null, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            return go;
        }

        public static GameObject At(this GameObject go, float x, float y, float z = 0f)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>An asset: it doesn't run, Instantiate copies it.</summary>
        public static GameObject Prefab(string name, string tag = null)
        {
            GameObject go = Host.Prefab(name);
            if (tag != null) go.tag = tag;
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            T c = go.AddComponent<T>();
            if (set != null) set(c);
            return c;
        }

        public static GameObject UI(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            return UI(name, parent).Add<Text>(t => t.text = text);
        }

        public static Button Button(string name, Transform parent, Action onClick = null)
        {
            GameObject go = UI(name, parent);
            go.Add<Image>();
            Button button = go.Add<Button>();
            if (onClick != null) button.onClick.AddListener(() => onClick());
            return button;
        }

        public static Sprite Sprite(string name) { return new Sprite { name = name }; }
        public static AudioClip Sound(string name) { return new AudioClip { name = name }; }

        /// <summary>A clip of the given length whose events call the named functions at their times.</summary>
        public static AnimationClip Clip(float length, params object[] timedEvents)
        {
            var clip = new AnimationClip { length = length };
            for (int i = 0; i + 1 < timedEvents.Length; i += 2)
                clip.AddEvent(new AnimationEvent { time = Convert.ToSingle(timedEvents[i]), functionName = (string)timedEvents[i + 1] });
            return clip;
        }

        public static TextAsset Pattern(string path) { return (TextAsset)Resources.Load(path); }

        public static GameObject Camera(string name = "Main Camera")
        {
            GameObject cam = Obj(name, null, "MainCamera").At(0f, 0f, -10f);
            cam.Add<Camera>();
            return cam;
        }
    }
}
