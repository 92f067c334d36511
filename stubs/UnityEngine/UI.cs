// Stand-in for Unity's UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems): what the scripts
// hold and set; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour, IEngineUpdate
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        [NonSerialized] float fadeFrom, fadeTo, fadeTime, fadeDuration;

        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        // Fades the colour's alpha over the duration; at once when the duration is 0.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unlike Unity, whose CrossFadeAlpha tweens the CanvasRenderer's alpha and leaves
            // color as it is, this stub writes the fade into color.a. It also ignores
            // ignoreTimeScale: EngineUpdate always advances by Time.deltaTime.
            fadeFrom = color.a; fadeTo = alpha; fadeTime = 0; fadeDuration = duration;
            if (duration <= 0) { SetAlpha(alpha); fadeDuration = -1; }
        }
        void SetAlpha(float a) { Color c = color; c.a = a; color = c; }
        void IEngineUpdate.EngineUpdate()
        {
            if (fadeDuration <= 0) return;
            fadeTime += Time.deltaTime;
            SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeDuration));
            if (fadeTime >= fadeDuration) fadeDuration = -1;
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        public bool fillClockwise = true;
        public bool preserveAspect;
        /// <summary>
        /// Unlike Unity, which keeps overrideSprite apart from sprite and only draws it in its
        /// place, setting it here overwrites sprite itself.
        /// </summary>
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14, resizeTextMaxSize = 40, resizeTextMinSize = 10;
        public bool resizeTextForBestFit;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true, inertia = true;
        public Vector2 normalizedPosition;
    }

    public class GraphicRaycaster : UIBehaviour { }
    public class CanvasScaler : UIBehaviour { }
    public class Mask : UIBehaviour { }
}
