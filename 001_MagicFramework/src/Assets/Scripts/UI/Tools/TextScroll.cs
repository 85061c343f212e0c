using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Tools {
    /// <summary>
    /// Scrolls a child Text sideways inside a Mask when the text is wider than the mask, marquee
    /// style; text that fits is left where it is.
    /// </summary>
    public class TextScroll : MonoBehaviour {

        Text text;
        Mask mask;

        /// <summary>
        /// Expects a Mask on this object and a Text among its children; without either, Update
        /// throws every frame.
        /// </summary>
        public void Awake() {
            this.mask = this.GetComponent<Mask>();
            this.text = this.transform.GetComponentInChildren<Text>();
        }

        public void Update() {
            if (this.text.preferredWidth > this.mask.rectTransform.rect.width) {
                // Moves one unit left per frame, so scroll speed follows frame rate; once fully
                // past the left edge the text restarts at the mask's right edge.
                if (this.text.rectTransform.anchoredPosition.x > -this.text.preferredWidth) {
                    this.text.transform.localPosition += Vector3.left;
                }
                else {
                    this.text.rectTransform.anchoredPosition = new Vector2(this.mask.rectTransform.rect.width, this.text.rectTransform.anchoredPosition.y);
                }
            }
        }
    }
}
