/*
 * Shared palette of fixed colors for the forms, kept as static readonly fields so each color is
 * built once.
 */
using System.Drawing;

namespace JiasuqiClient {
    internal static class UiTheme {
        /// <summary>
        /// Each value is given as red, green and blue components, each from 0 to 255.
        /// </summary>
        public static readonly Color Bg = Color.FromArgb(246, 249, 252);
        public static readonly Color Primary = Color.FromArgb(37, 99, 235);
        public static readonly Color Accent = Color.FromArgb(6, 182, 212);
        public static readonly Color TextDark = Color.FromArgb(30, 41, 59);
        public static readonly Color TextMuted = Color.FromArgb(120, 130, 145);
        public static readonly Color Border = Color.FromArgb(226, 232, 240);
        public static readonly Color White = Color.White;
    }
}
