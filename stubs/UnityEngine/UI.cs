// Stand-in for the Unity engine's user interface: the UI components (Text, Image, Button, Scrollbar,
// Canvas), UnityEvent, the EventSystem's EventTrigger and pointer handlers, the immediate-mode GUI
// (GUI.Button, GUI.DrawTexture, GUI.skin) and the old text and picture components. Nothing is drawn;
// the host clicks through UIHost (pointer down, up and click on an object) and GUIHost (a GUI button
// by its text), and GUIHost lists what the last OnGUI pass showed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent {
        internal object m_owner;
        private readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in m_calls.ToList()) c(); }
        internal void CopyListeners(UnityEvent to) { to.m_calls.AddRange(m_calls); }
    }

    public class UnityEvent<T0> {
        private readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in m_calls.ToList()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems {
    public class UIBehaviour : MonoBehaviour {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData {
        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }
        /// <summary>The object the pointer was sent to.</summary>
        public GameObject pointerPress { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        public class Entry {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        private List<Entry> m_Delegates;
        public List<Entry> triggers {
            get { return m_Delegates ?? (m_Delegates = new List<Entry>()); }
            set { m_Delegates = value; }
        }

        private void Execute(EventTriggerType id, BaseEventData eventData) {
            foreach (Entry e in triggers.ToList())
                if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }
}

namespace UnityEngine.UI {
    public class Graphic : UIBehaviour {
        public Color color = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic {
        public string text = "";
        public Font font;
    }

    public class Image : MaskableGraphic {
        public Sprite sprite;
        private float m_FillAmount = 1;
        /// <summary>How much of a filled image shows, kept within 0 to 1.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : UIBehaviour {
        public bool interactable = true;
        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler {
        public class ButtonClickedEvent : Events.UnityEvent { }
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>The listeners a click calls (the scene's wiring); a copy made by Instantiate starts with the same ones.</summary>
        public ButtonClickedEvent onClick {
            get {
                if (m_OnClick.m_owner == null) m_OnClick.m_owner = this;
                else if (!ReferenceEquals(m_OnClick.m_owner, this)) {
                    var copy = new ButtonClickedEvent { m_owner = this };
                    m_OnClick.CopyListeners(copy);
                    m_OnClick = copy;
                }
                return m_OnClick;
            }
            set { m_OnClick = value; }
        }

        /// <summary>A click on an active, enabled and interactable button calls onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData) {
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class Scrollbar : Selectable {
        private float m_Value;
        public float size = 0.2f;
        /// <summary>The handle's position, kept within 0 to 1.</summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }
}

namespace UnityEngine {
    public class Canvas : Behaviour {
        /// <summary>The camera of a screen-space-camera or world-space canvas; null for an overlay canvas.</summary>
        public Camera worldCamera;
    }

    public static class RectTransformUtility {
        /// <summary>
        /// The point of the rectangle's plane under a screen point, in the rectangle's local space: through
        /// cam, or straight from the screen when cam is null (an overlay canvas). False when it misses the plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            localPoint = Vector2.zero;
            if (rect == null) return false;
            Vector3 origin, dir;
            if (cam != null) cam.ScreenRay(screenPoint, out origin, out dir);
            else { origin = new Vector3(screenPoint.x, screenPoint.y, -100f); dir = Vector3.forward; }
            Vector3 n = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(dir, n);
            if (Math.Abs(denom) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - origin, n) / denom;
            if (t < 0) return false;
            localPoint = rect.InverseTransformPoint(origin + dir * t);
            return true;
        }
    }

    public class Sprite : Object { }

    public class Font : Object {
        public Material material;
        public Font(string name) { this.name = name; }
    }

    /// <summary>3D text.</summary>
    public class TextMesh : Component {
        public string text = "";
        public Font font;
        public Color color = Color.white;
    }

    public class GUIText : Behaviour {
        public string text = "";
        public Font font;
        public Material material;
    }

    public class GUITexture : Behaviour {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public class GUIStyle {
        public Font font;
    }

    public class GUISkin : Object {
        public Font font;
    }

    /// <summary>The immediate-mode GUI, called from OnGUI.</summary>
    public static class GUI {
        private static GUISkin s_Skin;
        public static GUISkin skin { get { return s_Skin ?? (s_Skin = new GUISkin { name = "Default" }); } set { s_Skin = value; } }

        /// <summary>Shows a button; true in the GUI pass after the host clicked a button with this text.</summary>
        public static bool Button(Rect position, string text) {
            GUIHost.buttons.Add((position, text));
            return GUIHost.IsClicked(text);
        }

        public static void DrawTexture(Rect position, Texture image) {
            if (image == null) { Debug.LogError("ArgumentNullException: Value cannot be null. Parameter name: image"); return; }
            GUIHost.textures.Add((position, image));
        }
    }

    /// <summary>The host's side of the immediate-mode GUI.</summary>
    public static class GUIHost {
        private static string s_pending;
        private static bool s_armed;
        internal static readonly List<(Rect rect, string text)> buttons = new List<(Rect, string)>();
        internal static readonly List<(Rect rect, Texture texture)> textures = new List<(Rect, Texture)>();

        /// <summary>Clicks the GUI button with this text: GUI.Button returns true for it in the next frame's OnGUI pass, then the click is gone.</summary>
        public static void Click(string text) { s_pending = text; s_armed = false; }
        /// <summary>The buttons (place and text) that the last OnGUI pass showed.</summary>
        public static IReadOnlyList<(Rect rect, string text)> Buttons { get { return buttons; } }
        /// <summary>The pictures that the last OnGUI pass drew.</summary>
        public static IReadOnlyList<(Rect rect, Texture texture)> Textures { get { return textures; } }

        internal static bool IsClicked(string text) { return s_armed && s_pending == text; }

        internal static void BeginGUIPass() {
            if (s_pending != null) { if (s_armed) s_pending = null; else s_armed = true; }
            buttons.Clear();
            textures.Clear();
        }
        internal static void Reset() { s_pending = null; s_armed = false; buttons.Clear(); textures.Clear(); GUI.skin = null; }
    }

    /// <summary>The host's pointer on the UI: events reach the object's handlers (or its nearest parent's) at the start of the next frame.</summary>
    public static class UIHost {
        public static void PointerDown(GameObject go) { Queue(go, h => (h as IPointerDownHandler)?.OnPointerDown(Data(go)), typeof(IPointerDownHandler)); }
        public static void PointerUp(GameObject go) { Queue(go, h => (h as IPointerUpHandler)?.OnPointerUp(Data(go)), typeof(IPointerUpHandler)); }
        public static void PointerClick(GameObject go) { Queue(go, h => (h as IPointerClickHandler)?.OnPointerClick(Data(go)), typeof(IPointerClickHandler)); }
        /// <summary>A tap: pointer down, up and click.</summary>
        public static void Click(GameObject go) { PointerDown(go); PointerUp(go); PointerClick(go); }
        /// <summary>A tap on the active object found by GameObject.Find(path).</summary>
        public static void Click(string path) {
            GameObject go = GameObject.Find(path);
            if (go == null) throw new InvalidOperationException("UIHost.Click: no active object " + path);
            Click(go);
        }

        private static PointerEventData Data(GameObject go) {
            return new PointerEventData { position = go.transform.position, pointerPress = go };
        }

        private static void Queue(GameObject go, Action<Component> call, Type handler) {
            Engine.inputQueue.Add(() => {
                if (!go || !go.activeInHierarchy) { Debug.LogWarning("UIHost: " + (go ? go.name : "a destroyed object") + " is not active and cannot be pointed at"); return; }
                for (Transform t = go.transform; t != null; t = t.m_parent) {
                    List<Component> hs = t.gameObject.components
                        .Where(c => handler.IsInstanceOfType(c) && Object.IsAlive(c) && c is Behaviour b && b.isActiveAndEnabled).ToList();
                    if (hs.Count == 0) continue;
                    foreach (Component h in hs) {
                        try { call(h); } catch (Exception ex) { Debug.LogError(ex.ToString()); }
                    }
                    return;
                }
            });
        }
    }
}
