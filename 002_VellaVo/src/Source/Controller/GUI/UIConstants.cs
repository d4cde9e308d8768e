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
