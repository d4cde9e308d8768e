/*
 * Integer font ids, passed as the first argument of FontID as OverviewInfoButton does. FontIndex
 * gives a second set of names for the same ids; each one is defined as the matching Font constant,
 * so both names always resolve to one value. Id 6 is not assigned.
 */
namespace VellaVo
{
    internal struct Font
    {
        public const int GAME_10 = 1;
        public const int GAME_12 = 2;
        public const int GAME_14 = 3;
        public const int GAME_16 = 4;
        public const int GAME_18 = 5;

        public const int GAME_10_BOLD = 7;
        public const int GAME_12_BOLD = 8;
        public const int GAME_14_BOLD = 9;
        public const int GAME_16_BOLD = 10;
        public const int GAME_18_BOLD = 11;

        public const int SEEDS        = 12;
        public const int EXPERIENCE   = 13;
        public const int MANA         = 14;
        public const int RUBIES       = 15;
        public const int MIRAGIE      = 16;
    }
}

namespace VellaVo
{
    // font ids MiramagiaGame.InitFontPool registers (the same ids as Font)
    internal static class FontIndex
    {
        /// <summary>
        /// Each alias takes its value from Font, so FREE_SANS is 1, the same as GAME_10.
        /// </summary>
        public const int FREE_SANS                  = Font.GAME_10;
        public const int FREE_SANS_SMALL            = Font.GAME_12;
        public const int FREE_SANS_BIG              = Font.GAME_14;
        public const int FREE_SANS_TINY             = Font.GAME_16;
        public const int FREE_SANS_SMALL_TINY       = Font.GAME_18;

        public const int FREE_SANS_BOLD             = Font.GAME_10_BOLD;
        public const int FREE_SANS_SMALL_BOLD       = Font.GAME_12_BOLD;
        public const int FREE_SANS_BIG_BOLD         = Font.GAME_14_BOLD;
        public const int FREE_SANS_TINY_BOLD        = Font.GAME_16_BOLD;
        public const int FREE_SANS_SMALL_TINY_BOLD  = Font.GAME_18_BOLD;

        /// <summary>
        /// Names here differ from their Font counterparts: GAME_VALUE_EARTH_STONE is EXPERIENCE
        /// (13) and MIRAMITAS is MIRAGIE (16).
        /// </summary>
        public const int GAME_VALUE_SEEDS           = Font.SEEDS;
        public const int GAME_VALUE_EARTH_STONE     = Font.EXPERIENCE;
        public const int GAME_VALUE_MANA            = Font.MANA;
        public const int GAME_VALUE_RUBIES          = Font.RUBIES;
        public const int MIRAMITAS                  = Font.MIRAGIE;
    }
}
