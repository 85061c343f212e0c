/*
 * Scrolls a child text to the left one unit per frame inside a masked area when the text is wider
 * than the mask. Once the text has scrolled fully out, it restarts from the mask's right edge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Tools
{
    public class TextScroll : MonoBehaviour
    {

        Text text;
        Mask mask;

        public void Awake()
        {
            mask = GetComponent<Mask>();
            text = transform.GetComponentInChildren<Text>();
        }

        public void Update()
        {
            // Text that fits inside the mask is left where it is.
            if (text.preferredWidth > mask.rectTransform.rect.width)
            {
                if (text.rectTransform.anchoredPosition.x > -text.preferredWidth)
                {

                    // The step is fixed per frame, so the scroll speed depends on the frame rate.
                    text.transform.localPosition += Vector3.left;

                }
                else
                {
                    text.rectTransform.anchoredPosition = new Vector2(mask.rectTransform.rect.width, text.rectTransform.anchoredPosition.y);
                }
            }
        }
    }
}
