// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Canvas: plain values, the controls' events, and what
// `screen` shows for each of them.
using System.Globalization;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// The root of a UI tree. Nothing is drawn.
    /// </summary>
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI component that shows something: its colour is a plain value (default white).
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        /// <summary>
        /// What this graphic shows, without its alpha; null: nothing.
        /// </summary>
        internal virtual string DescribeGraphic()
        {
            return null;
        }

        internal override string Describe()
        {
            // A disabled graphic is not drawn.
            string shown = enabled ? DescribeGraphic() : null;
            if (shown != null && color.a < 1f)
            {
                shown += " a=" + color.a.ToString("0.##", CultureInfo.InvariantCulture);
            }
            return shown;
        }
    }

    /// <summary>
    /// A Graphic that a Mask can clip.
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>
    /// A label. Its preferred width is measured as fontSize for each CJK character and half of it for others.
    /// </summary>
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;

        public float preferredWidth
        {
            get
            {
                float width = 0f;
                foreach (char c in text ?? "")
                {
                    width += IsCjk(c) ? fontSize : fontSize / 2f;
                }
                return width;
            }
        }

        private static bool IsCjk(char c)
        {
            return (c >= '\u2E80' && c <= '\u9FFF') || (c >= '\uAC00' && c <= '\uD7AF')
                || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFF00' && c <= '\uFFEF');
        }

        internal override string DescribeGraphic()
        {
            return "Text \"" + (text ?? "").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        internal override string DescribeGraphic()
        {
            return "Image " + (sprite != null ? sprite.name : "none");
        }
    }

    /// <summary>
    /// Base of the controls that the event system selects when pressed.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// Raises onClick when clicked.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The event a click raises.
        /// </summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }

        internal override string Describe()
        {
            return "Button";
        }
    }

    /// <summary>
    /// An on/off switch: a click flips isOn, and each change of isOn raises onValueChanged.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The event a change of isOn raises, with the new value.
        /// </summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }

        internal override string Describe()
        {
            return "Toggle " + (isOn ? "on" : "off");
        }
    }

    /// <summary>
    /// A bar whose value lies between 0 and 1.
    /// </summary>
    public class Slider : Selectable
    {
        private float current;

        public float value
        {
            get { return current; }
            set { current = value < 0f ? 0f : value > 1f ? 1f : value; }
        }

        internal override string Describe()
        {
            return "Slider " + value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Clips its children to its rect. Nothing is drawn.
    /// </summary>
    public class Mask : UIBehaviour
    {
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    /// <summary>
    /// Base of the row and column layouts. Children are not moved; `screen` shows a spacing other than 0.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }

        internal override string Describe()
        {
            return spacing != 0f ? "spacing=" + spacing.ToString("0.##", CultureInfo.InvariantCulture) : null;
        }
    }

    /// <summary>
    /// Lays its children out in a row (positions are not computed).
    /// </summary>
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    /// <summary>
    /// Lays its children out in a column (positions are not computed).
    /// </summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    /// <summary>
    /// Lays its children out in a grid (positions are not computed).
    /// </summary>
    public class GridLayoutGroup : UIBehaviour
    {
    }

    /// <summary>
    /// Scales a Canvas for the screen. The values are only kept.
    /// </summary>
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; }

        public float matchWidthOrHeight { get; set; }
    }
}
