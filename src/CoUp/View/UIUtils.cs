using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace CoUp.View
{
    /// <summary>
    /// Small UI helpers.
    /// </summary>
    public static class UIUtils
    {
        /// <summary>
        /// Makes the button clickable or not.
        /// </summary>
        public static void Enable(UIButton button, bool enable = true)
        {
            if (button != null)
            {
                button.interactable = enable;
            }
        }

        /// <summary>
        /// Fades the image's alpha from 0 to 1 over duration seconds (game time).
        /// </summary>
        public static IEnumerator FadeIn(Image image, float duration)
        {
            if (image == null)
                yield break;
            Color color = image.color;
            float elapsed = 0f;
            while (elapsed < duration)
            {
                color.a = Mathf.Clamp01(elapsed / duration);
                image.color = color;
                yield return null;
                elapsed += Time.deltaTime;
            }
            color.a = 1f;
            image.color = color;
        }
    }
}
