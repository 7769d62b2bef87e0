// Small helpers the scene builders use to make objects in code, as a scene file would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example {
    public static class Kit {
        /// <summary>A GameObject under parent (null: a root) at a local position.</summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3? localPos = null, string tag = null, bool active = true) {
            GameObject go = new GameObject(name);
            Place(go, parent, localPos, tag, active);
            return go;
        }

        /// <summary>A UI GameObject (RectTransform) under parent.</summary>
        public static GameObject UI(string name, Transform parent, Vector3? localPos = null, bool active = true) {
            GameObject go = new GameObject(name, typeof(RectTransform));
            Place(go, parent, localPos, null, active);
            return go;
        }

        static void Place(GameObject go, Transform parent, Vector3? localPos, string tag, bool active) {
            if (parent != null) go.transform.SetParent(parent, false);
            if (localPos.HasValue) go.transform.localPosition = localPos.Value;
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
        }

        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component {
            T c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        public static Text Text(string name, Transform parent, string text = "", bool active = true) {
            Text t = UI(name, parent, null, active).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent, bool active = true) {
            return UI(name, parent, null, active).AddComponent<Image>();
        }

        /// <summary>A UI button whose click calls the handler the scene wires to it.</summary>
        public static Button Button(string name, Transform parent, Action onClick, bool active = true) {
            GameObject go = UI(name, parent, null, active);
            go.AddComponent<Image>();
            Button b = go.AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        /// <summary>An Animator whose states the scene gives: name, length and (time, method) events.</summary>
        public static Animator Animator(GameObject go, params string[] states) {
            Animator a = go.AddComponent<Animator>();
            foreach (string s in states) a.AddState(s, 0.5f);
            return a;
        }

        /// <summary>A legacy Animation on go holding a clip of each name.</summary>
        public static Animation Clips(GameObject go, params string[] names) {
            Animation a = go.AddComponent<Animation>();
            foreach (string n in names) a.AddClip(new AnimationClip(n, 0.5f), n);
            return a;
        }

        /// <summary>The transition overlay: an image whose animator ends "beijing" in hide, "beijing2" in
        /// the menu and "beijing3" in the scene again (Guodubeijing).</summary>
        public static GameObject Overlay(Transform canvas, string hide) {
            GameObject go = Image("beijing", canvas).gameObject;
            go.AddComponent<Guodubeijing>();
            OverlayAnimator(go, hide);
            return go;
        }

        public static Animator OverlayAnimator(GameObject go, string hide) {
            Animator a = go.AddComponent<Animator>();
            a.AddState("beijing", 0.5f, (0.5f, hide));
            a.AddState("beijing2", 0.5f, (0.5f, "Huicaidan"));
            a.AddState("beijing3", 0.5f, (0.5f, "Chongxinkaishi"));
            return a;
        }

        public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false) {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.size = size;
            b.isTrigger = trigger;
            return b;
        }
    }
}
