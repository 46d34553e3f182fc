/*
 * Holds a fixed palette of named colours as compile-time uint constants, each packing four bytes
 * into one value. There are no methods or state; code in the assembly reads the constants
 * directly. Every entry except Transparent has 0xFF as its top byte. The low three bytes hold the
 * red, green and blue channels in that order, under the 0xAARRGGBB layout that SkiaSharp uses for
 * packed colours.
 */
using SkiaSharp;
using System.Text.Json.Serialization;



namespace SimpledialogFrameWork.Graphics
{
    /// <summary>
    /// Colors used by SimpleDialog
    /// </summary>
    internal static class Colors
    {
        /// <summary>
        /// Transparent is written with only six hex digits, so its top byte is 0x00. Under the
        /// 0xAARRGGBB layout that means alpha 0 over white channel bytes, unlike every other entry
        /// here, whose alpha byte is 0xFF.
        /// </summary>
        internal const uint Transparent = 0xFFFFFF;
        internal const uint AliceBlue = 0xFFF0F8FF;
        internal const uint AntiqueWhite = 0xFFFAEBD7;
        /// <summary>
        /// Aqua and Cyan hold the same value, 0xFF00FFFF (full green plus full blue, no red), so
        /// either name gives an identical colour.
        /// </summary>
        internal const uint Aqua = 0xFF00FFFF;
        internal const uint Aquamarine = 0xFF7FFFD4;
        internal const uint Azure = 0xFFF0FFFF;
        internal const uint Beige = 0xFFF5F5DC;
        internal const uint Bisque = 0xFFFFE4C4;
        /// <summary>
        /// Black sets all three channel bytes to 0x00, while White further down sets each of them
        /// to 0xFF.
        /// </summary>
        internal const uint Black = 0xFF000000;
        internal const uint BlanchedAlmond = 0xFFFFEBCD;
        internal const uint Blue = 0xFF0000FF;
        internal const uint BlueViolet = 0xFF8A2BE2;
        internal const uint Brown = 0xFFA52A2A;
        internal const uint BurlyWood = 0xFFDEB887;
        internal const uint CadetBlue = 0xFF5F9EA0;
        internal const uint Chartreuse = 0xFF7FFF00;
        internal const uint Chocolate = 0xFFD2691E;
        internal const uint Coral = 0xFFFF7F50;
        internal const uint CornflowerBlue = 0xFF6495ED;
        internal const uint Cornsilk = 0xFFFFF8DC;
        internal const uint Crimson = 0xFFDC143C;
        internal const uint Cyan = 0xFF00FFFF;
        internal const uint DarkBlue = 0xFF00008B;
        internal const uint DarkCyan = 0xFF008B8B;
        internal const uint DarkGoldenrod = 0xFFB8860B;
        /// <summary>
        /// DarkGray's channels are 0xA9 (169), above Gray's 0x80 (128), so despite its name it is
        /// the lighter of the two; LightGray is 0xD3 (211) per channel.
        /// </summary>
        internal const uint DarkGray = 0xFFA9A9A9;
        internal const uint DarkGreen = 0xFF006400;
        internal const uint DarkKhaki = 0xFFBDB76B;
        internal const uint DarkMagenta = 0xFF8B008B;
        internal const uint DarkOliveGreen = 0xFF556B2F;
        internal const uint DarkOrange = 0xFFFF8C00;
        internal const uint DarkOrchid = 0xFF9932CC;
        internal const uint DarkRed = 0xFF8B0000;
        internal const uint DarkSalmon = 0xFFE9967A;
        internal const uint DarkSeaGreen = 0xFF8FBC8F;
        internal const uint DarkSlateBlue = 0xFF483D8B;
        internal const uint DarkSlateGray = 0xFF2F4F4F;
        internal const uint DarkTurquoise = 0xFF00CED1;
        internal const uint DarkViolet = 0xFF9400D3;
        internal const uint DeepPink = 0xFFFF1493;
        internal const uint DeepSkyBlue = 0xFF00BFFF;
        internal const uint DimGray = 0xFF696969;
        internal const uint DodgerBlue = 0xFF1E90FF;
        internal const uint Firebrick = 0xFFB22222;
        internal const uint FloralWhite = 0xFFFFFAF0;
        internal const uint ForestGreen = 0xFF228B22;
        /// <summary>
        /// Fuchsia and Magenta share the value 0xFFFF00FF, full red plus full blue with no green,
        /// so the two names are interchangeable.
        /// </summary>
        internal const uint Fuchsia = 0xFFFF00FF;
        internal const uint Gainsboro = 0xFFDCDCDC;
        internal const uint GhostWhite = 0xFFF8F8FF;
        internal const uint Gold = 0xFFFFD700;
        internal const uint Goldenrod = 0xFFDAA520;
        internal const uint Gray = 0xFF808080;
        /// <summary>
        /// Green puts 0x80 (128) in the green byte only, half of Lime's 0xFF, so Lime is the
        /// full-intensity pure green and Green is the darker one.
        /// </summary>
        internal const uint Green = 0xFF008000;
        internal const uint GreenYellow = 0xFFADFF2F;
        internal const uint Honeydew = 0xFFF0FFF0;
        internal const uint HotPink = 0xFFFF69B4;
        internal const uint IndianRed = 0xFFCD5C5C;
        internal const uint Indigo = 0xFF4B0082;
        internal const uint Ivory = 0xFFFFFFF0;
        internal const uint Khaki = 0xFFF0E68C;
        internal const uint Lavender = 0xFFE6E6FA;
        internal const uint LavenderBlush = 0xFFFFF0F5;
        internal const uint LawnGreen = 0xFF7CFC00;
        internal const uint LemonChiffon = 0xFFFFFACD;
        internal const uint LightBlue = 0xFFADD8E6;
        internal const uint LightCoral = 0xFFF08080;
        internal const uint LightCyan = 0xFFE0FFFF;
        internal const uint LightGoldenrodYellow = 0xFFFAFAD2;
        internal const uint LightGray = 0xFFD3D3D3;
        internal const uint LightGreen = 0xFF90EE90;
        internal const uint LightPink = 0xFFFFB6C1;
        internal const uint LightSalmon = 0xFFFFA07A;
        internal const uint LightSeaGreen = 0xFF20B2AA;
        internal const uint LightSkyBlue = 0xFF87CEFA;
        internal const uint LightSlateGray = 0xFF778899;
        internal const uint LightSteelBlue = 0xFFB0C4DE;
        internal const uint LightYellow = 0xFFFFFFE0;
        internal const uint Lime = 0xFF00FF00;
        internal const uint LimeGreen = 0xFF32CD32;
        internal const uint Linen = 0xFFFAF0E6;
        internal const uint Magenta = 0xFFFF00FF;
        internal const uint Maroon = 0xFF800000;
        internal const uint MediumAquamarine = 0xFF66CDAA;
        internal const uint MediumBlue = 0xFF0000CD;
        internal const uint MediumOrchid = 0xFFBA55D3;
        internal const uint MediumPurple = 0xFF9370DB;
        internal const uint MediumSeaGreen = 0xFF3CB371;
        internal const uint MediumSlateBlue = 0xFF7B68EE;
        internal const uint MediumSpringGreen = 0xFF00FA9A;
        internal const uint MediumTurquoise = 0xFF48D1CC;
        internal const uint MediumVioletRed = 0xFFC71585;
        internal const uint MidnightBlue = 0xFF191970;
        internal const uint MintCream = 0xFFF5FFFA;
        internal const uint MistyRose = 0xFFFFE4E1;
        internal const uint Moccasin = 0xFFFFE4B5;
        internal const uint NavajoWhite = 0xFFFFDEAD;
        internal const uint Navy = 0xFF000080;
        internal const uint OldLace = 0xFFFDF5E6;
        internal const uint Olive = 0xFF808000;
        internal const uint OliveDrab = 0xFF6B8E23;
        internal const uint Orange = 0xFFFFA500;
        internal const uint OrangeRed = 0xFFFF4500;
        internal const uint Orchid = 0xFFDA70D6;
        internal const uint PaleGoldenrod = 0xFFEEE8AA;
        internal const uint PaleGreen = 0xFF98FB98;
        internal const uint PaleTurquoise = 0xFFAFEEEE;
        internal const uint PaleVioletRed = 0xFFDB7093;
        internal const uint PapayaWhip = 0xFFFFEFD5;
        internal const uint PeachPuff = 0xFFFFDAB9;
        internal const uint Peru = 0xFFCD853F;
        internal const uint Pink = 0xFFFFC0CB;
        internal const uint Plum = 0xFFDDA0DD;
        internal const uint PowderBlue = 0xFFB0E0E6;
        internal const uint Purple = 0xFF800080;
        internal const uint Red = 0xFFFF0000;
        internal const uint RosyBrown = 0xFFBC8F8F;
        internal const uint RoyalBlue = 0xFF4169E1;
        internal const uint SaddleBrown = 0xFF8B4513;
        internal const uint Salmon = 0xFFFA8072;
        internal const uint SandyBrown = 0xFFF4A460;
        internal const uint SeaGreen = 0xFF2E8B57;
        internal const uint SeaShell = 0xFFFFF5EE;
        internal const uint Sienna = 0xFFA0522D;
        /// <summary>
        /// Silver sets every channel to 0xC0 (192), which places it between Gray at 128 and
        /// LightGray at 211.
        /// </summary>
        internal const uint Silver = 0xFFC0C0C0;
        internal const uint SkyBlue = 0xFF87CEEB;
        internal const uint SlateBlue = 0xFF6A5ACD;
        internal const uint SlateGray = 0xFF708090;
        internal const uint Snow = 0xFFFFFAFA;
        internal const uint SpringGreen = 0xFF00FF7F;
        internal const uint SteelBlue = 0xFF4682B4;
        internal const uint Tan = 0xFFD2B48C;
        internal const uint Teal = 0xFF008080;
        internal const uint Thistle = 0xFFD8BFD8;
        internal const uint Tomato = 0xFFFF6347;
        internal const uint Turquoise = 0xFF40E0D0;
        internal const uint Violet = 0xFFEE82EE;
        internal const uint Wheat = 0xFFF5DEB3;
        internal const uint White = 0xFFFFFFFF;
        internal const uint WhiteSmoke = 0xFFF5F5F5;
        internal const uint Yellow = 0xFFFFFF00;
        internal const uint YellowGreen = 0xFF9ACD32;
    }
}
