// Stand-in for the Unity engine (UnityEngine.UI, .Events, .EventSystems, .SceneManagement, .Rendering).
// Plain: UI components keep what they show; events call their listeners; a scene change clears the objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Gives the UI, event and scene types their data and their listener calls. An event keeps
    /// persistent and runtime delegates, and Fire calls them all, passing no arguments to a
    /// delegate that takes none. Scene loads clear objects through Engine.
    /// </summary>
    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public void SetAlpha(float a) => alpha = a;
        public float GetAlpha() => alpha;
    }

    /// <summary>Alpha clamped to 0..1; it fades what is under it.</summary>
    public class CanvasGroup : Behaviour
    {
        float alphaField = 1;
        public float alpha { get => alphaField; set => alphaField = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        /// <summary>The fade is applied at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
        /// <summary>
        /// Sets color at once and ignores duration and useAlpha, while Unity tweens the
        /// CanvasRenderer's colour over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
        public virtual void SetNativeSize() { }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        float fill = 1;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic { public Texture texture { get; set; } }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Outline : Behaviour { public Color effectColor { get; set; } }
    public class Mask : Behaviour { public bool showMaskGraphic { get; set; } = true; }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        /// <summary>
        /// Setting image does nothing here, while in Unity it sets targetGraphic.
        /// </summary>
        public Image image { get => GetComponent<Image>(); set { } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float v;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>
        /// wholeNumbers is not applied here, while Unity rounds the value when it is set.
        /// </summary>
        public float value { get => v; set { float n = Mathf.Clamp(value, minValue, maxValue); if (n == v) return; v = n; onValueChanged.Invoke(n); } }
        public float normalizedValue { get => maxValue == minValue ? 0 : (v - minValue) / (maxValue - minValue); set => this.value = minValue + value * (maxValue - minValue); }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float v;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value { get => v; set { float n = Mathf.Clamp01(value); if (n == v) return; v = n; onValueChanged.Invoke(n); } }
        public float size { get; set; } = 0.2f;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
        /// <summary>
        /// Stored apart from the two single-axis positions, while in Unity it is those two as one
        /// vector.
        /// </summary>
        public Vector2 normalizedPosition { get; set; }
        public Vector2 velocity { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners added in code, and persistent ones standing for the scene's inspector wiring.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> persistent = new List<Delegate>();
        internal readonly List<Delegate> runtime = new List<Delegate>();
        public int GetPersistentEventCount() => persistent.Count;
        public void RemoveAllListeners() => runtime.Clear();
        internal void AddPersistent(Delegate d) => persistent.Add(d);
        protected void Fire(params object[] args)
        {
            foreach (var d in persistent.Concat(runtime).ToList())
                d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call) => runtime.Remove(call);
        public void Invoke() => Fire();
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void RemoveListener(UnityAction<T0> call) => runtime.Remove(call);
        public void Invoke(T0 arg0) => Fire(arg0);
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => runtime.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => runtime.Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => Fire(arg0, arg1);
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public int clickCount { get; set; } = 1;
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, BeginDrag = 13, EndDrag = 14 }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers { get; set; } = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (var e in triggers.Where(t => t.eventID == id).ToList()) e.callback.Invoke(data);
        }
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
        public virtual void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);
        public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
        public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();
        /// <summary>
        /// Always false in this stub, while Unity reports whether the pointer is over a UI object.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loading a scene prints its name and clears every object not kept by DontDestroyOnLoad.
    /// The host builds the new scene's objects; the build list holds the names loaded by index.</summary>
    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = -1 };
        internal static readonly List<string> buildList = new List<string>();
        public static int sceneCountInBuildSettings => buildList.Count;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// mode is ignored, so Additive also clears the scene, unlike Unity. A name that is not in
        /// the build list still loads here, with index -1.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Load(sceneName, buildList.IndexOf(sceneName));
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            Load(sceneBuildIndex >= 0 && sceneBuildIndex < buildList.Count ? buildList[sceneBuildIndex] : "Scene" + sceneBuildIndex, sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return new AsyncOperation(); }

        static void Load(string sceneName, int index)
        {
            Console.WriteLine("scene: " + sceneName);
            Engine.ClearScene(true);
            active = new Scene { name = sceneName, buildIndex = index };
        }
        internal static void SetActive(string sceneName) => active = new Scene { name = sceneName, buildIndex = buildList.IndexOf(sceneName) };
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Always done here, because the load already happened inside LoadSceneAsync.
    /// allowSceneActivation has no effect here, while in Unity setting it to false holds activation
    /// back.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}
