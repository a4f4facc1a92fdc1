/*
 * Maps a color name to a System.Drawing.Color. Colors lists the names on offer, and GetColor
 * lowercases its input before switching on it, so matching ignores case.
 */
using System;

namespace EndPoints.Common
{
    static class Collections
    {
        /// <summary>
        /// Each entry lowercases to a case handled in GetColor.
        /// </summary>
        static internal string[] Colors = { "Transparent", "Green", "Red", "Blue", "Yellow", "Orange", "Gray", "White", "Black" };
        static internal System.Drawing.Color GetColor(string colorName)
        {
            colorName = colorName.ToLower();
            switch (colorName)
            {
                case "transparent":
                    return System.Drawing.Color.Transparent;
                case "green":
                    return System.Drawing.Color.Green;
                case "red":
                    return System.Drawing.Color.Red;
                case "blue":
                    return System.Drawing.Color.Blue;
                case "yellow":
                    return System.Drawing.Color.Yellow;
                case "orange":
                    return System.Drawing.Color.Orange;
                // Both spellings map to Gray, so "Grey" and "GRAY" both give Color.Gray.
                case "grey":
                case "gray":
                    return System.Drawing.Color.Gray;
                case "white":
                    return System.Drawing.Color.White;
                case "black":
                    return System.Drawing.Color.Black;
                // Any unlisted name, such as "purple", falls back to Green instead of throwing. A
                // null name throws at ToLower before reaching the switch.
                default:
                    return System.Drawing.Color.Green;
            }
        }
    }
}
