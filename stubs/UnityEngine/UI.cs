// Stand-in for the Unity engine's UI (UnityEngine.UI, with CanvasGroup of UnityEngine): graphics that keep their state, and a Button that invokes onClick when clicked; not the real engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>A group whose blocksRaycasts false makes its objects not hit by taps.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Anything drawn in the UI; a tap on an object whose Graphic has raycastTarget false is not a hit.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return gameObject.EnsureRectTransform(); }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>sizeDelta becomes the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (!Object.IsNull(sprite))
            {
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>Invokes onClick when clicked while interactable, active and enabled.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled)
            {
                m_OnClick.Invoke();
            }
        }
    }
}
