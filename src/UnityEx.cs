/*
 * Unity helpers: a null test that also catches destroyed objects, clearing a transform's children,
 * scrolling a scroll view to either end, and turning a color into a rich-text hex string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Architecture
{
    public static class UnityEx
    {
        /// <summary>
        /// True when the object is null or destroyed.
        /// </summary>
        public static bool IsNull(this UnityEngine.Object obj) => obj == null;

        public static void DestroyChildren(this Transform transform)
        {
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // during the loop and every child is visited.
            for (var i = 0; i < transform.childCount; i++) UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
        }

        public static void ScrollToTop(this ScrollRect scrollRect) => scrollRect.verticalNormalizedPosition = 1f;

        public static void ScrollToBottom(this ScrollRect scrollRect) => scrollRect.verticalNormalizedPosition = 0f;

        /// <summary>
        /// "#RRGGBBAA", so "#FFFFFFFF" for white.
        /// </summary>
        public static string AsHTMLHEXColorString(this Color color) =>
            $"#{ToByte(color.r):X2}{ToByte(color.g):X2}{ToByte(color.b):X2}{ToByte(color.a):X2}";

        /// <summary>
        /// Clamps to 0..1, then rounds half to even: 0.5 gives 127.5, which rounds to 128, and 1.2
        /// clamps to 1 and gives 255.
        /// </summary>
        private static int ToByte(float channel) => (int)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
    }
}
