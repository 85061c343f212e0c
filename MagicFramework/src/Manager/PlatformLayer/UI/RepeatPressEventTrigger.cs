using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MagicFramework.Manager.PlatformLayer.UI
{
    /// <summary>
    /// Tells a tap from a long press: released before LongPressTime it clicks; held for
    /// LongPressTime it long-presses once, and the release then clicks nothing.
    /// </summary>
    public class RepeatPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private const float LongPressTime = 1f;

        public UnityEvent OnClick = new UnityEvent();
        public UnityEvent OnLongpress = new UnityEvent();

        private bool isPointerDown;
        private bool isLongpressed;
        private float pressTime;

        public void OnPointerDown(PointerEventData eventData)
        {
            isPointerDown = true;
            isLongpressed = false;
            pressTime = UnityEngine.Time.time;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (isPointerDown && !isLongpressed)
            {
                OnClick.Invoke();
            }
            isPointerDown = false;
        }

        public void Update()
        {
            if (isPointerDown && !isLongpressed && UnityEngine.Time.time - pressTime >= LongPressTime)
            {
                isLongpressed = true;
                OnLongpress.Invoke();
            }
        }
    }
}
