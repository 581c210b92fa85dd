/*
 * String helpers: null-or-empty tests, ordinal case-insensitive matching against one string or
 * several, trimming a list in place, and wrapping text in TextMesh Pro rich-text tags for a sprite
 * or a color.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Architecture
{
    public static class StringEx
    {
        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        /// <summary>
        /// A null array throws; an empty array gives false.
        /// </summary>
        public static bool IsNullOrEmptyAny(this string[] texts) => texts.Any(string.IsNullOrEmpty);

        /// <summary>
        /// Case-insensitive and null-safe.
        /// </summary>
        public static bool EqualsEx(this string text, string other) => string.Equals(text, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// An empty array gives false; the match stops at the first equal entry.
        /// </summary>
        public static bool EqualsAnyEx(this string text, string[] others) => others.Any(text.EqualsEx);

        /// <summary>
        /// Trims every entry in place.
        /// </summary>
        public static void TrimAll(this List<string> texts)
        {
            for (var i = 0; i < texts.Count; i++) texts[i] = texts[i].Trim();
        }

        public static string WrapInSpriteNameTag(this string spriteName) => $"<sprite name=\"{spriteName}\">";

        public static string WrapInColorTag(this string text, string htmlHexColor) => $"<color={htmlHexColor}>{text}</color>";
    }
}
