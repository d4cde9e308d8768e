/*
 * Maps several font names onto FontIndex constants, so code written against those names picks one
 * of the registered fonts. Many names share an index, so the black and white variants, for
 * example, draw with the same font.
 */
using VellaVo;

namespace BF_Graphic
{
    // Font names of other ports, as ids of the fonts MiramagiaGame.InitFontPool registers (FontIndex).

    static class Fonts
    {
        public static class EFont
        {
            public const int FONT_KIMBERLEY_REGULAR_BLACK   = FontIndex.FREE_SANS_SMALL;
            public const int FONT_KIMBERLEY_REGULAR_WHITE   = FontIndex.FREE_SANS_SMALL;
            public const int FONT_KIMBERLEY_BOLD_BLACK      = FontIndex.FREE_SANS_SMALL_BOLD;
            public const int FONT_KIMBERLEY_BOLD_WHITE      = FontIndex.FREE_SANS_SMALL_BOLD;
        }
    }

    /// <summary>
    /// A separate type from the nested Fonts.EFont, with different members.
    /// </summary>
    static class EFont
    {
        public const int FONT_COMIC_SANS10      = FontIndex.FREE_SANS;
        public const int FONT_COMIC_SANS16      = FontIndex.FREE_SANS_TINY;
        public const int FONT_MOON_FLOWER_16PT  = FontIndex.FREE_SANS_TINY;
    }

    static class FontType
    {
        public const int STANDARD_FONT_NEWS_CYCLE_BOLD  = FontIndex.FREE_SANS_SMALL_BOLD;
        public const int STANDARD_FONT_ARIAL            = FontIndex.FREE_SANS_SMALL;
    }

    /// <summary>
    /// The members take FontIndex values, so casting one to int gives the font index.
    /// </summary>
    enum GameFonts
    {
        FONT_SPECIAL_14_REGULAR_PRICE_FONT  = FontIndex.FREE_SANS_BIG,
        FONT_SPECIAL_16_REGULAR_BUTTON_FONT = FontIndex.FREE_SANS_TINY
    }

    static class FontManager
    {
        public static class EType
        {
            public const int UFST_ARIAL2_20px_12px = FontIndex.FREE_SANS_SMALL;
        }
    }
}
