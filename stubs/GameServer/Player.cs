// Stand-in for the game's server (the game's own backend cannot be had): the state of its one player,
// kept in memory, and the game rules every answer of the server is computed with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class Tile
    {
        public int Type;                                // Enums.ResourceTypes: 90 payment tile, 95-99 blocked, 100 empty, 101-160 plant
        public DateTime SownAt, RipeAt, CleanUntil;     // CleanUntil: set while a blocked tile is being cleaned
        public bool Watered, CanWither, SpeedUsed;      // CanWither: grew under the withering aura
    }

    public class Building
    {
        public int Position = -1, Level;                // Position -1: not built
        public DateTime ReadyAt;                        // set while the next level is being built
    }

    public class DailyGame                              // wheel of fortune, fortune teller
    {
        public int Attempts, Spins;
        public int[] Pending;                           // drawn, not yet booked: reward id, amount, resource type
    }

    public record Spell(int Level, int CostType, int Cost, int Duration, int Effect);

    public record Plant(int Id, int HarvestType, int Zone, int SeedCosts, int Level, int HarvestAmount, int HarvestSeeds, int HarvestXp, int GrowthSeconds);

    public record BuildingType(int Id, int Bonus, float Factor, int MaxLevel, int ArtLevels);

    public class Player
    {
        public const int GOLD = 1, RUBIES = 2, MANA = 3, MIRAGIE = 6, XP = 8, PAYMENT_TILE = 90, EMPTY = 100, DEPOT = 4;
        public const int TIME_TO_WITHER = 4 * 3600, AD_INTERVAL = 3600, ASSISTANT_MIN = 3600, ASSISTANT_MAX = 8 * 3600;
        public const float GROW_BONUS = 0.1f, GROW_BONUS_REDUCED = 0.05f, WATER_FACTOR = 0.8f, FAIRY_BONUS = 5f;

        public string Email = "player@vellavo.example", PasswordHash = Sha1Hex("vellavo"), FacebookId = "", Name = "Player";
        public int UserId = 1, Gender, YardId = 1;
        public bool LoggedIn, EverLoggedIn;
        public string Version = "1.0", MinVersion = "1.0";
        public DateTime Day, HolidayUntil;
        public int HolidayDaysTaken;
        public Dictionary<int, int> Resources = new Dictionary<int, int>
        {
            [GOLD] = 1000, [RUBIES] = 20, [MANA] = 100, [MIRAGIE] = 0, [XP] = 0,
            [51] = 0, [52] = 0, [53] = 0, [54] = 0, [76] = 2, [77] = 1, [101] = 20
        };
        public Dictionary<int, DateTime> Accounts = new Dictionary<int, DateTime>();     // Enums.PremiumAccountTypes -> until
        public Dictionary<int, Spell> Spells = new Dictionary<int, Spell>
        {
            [2] = new Spell(1, 0, 0, 0, 20),            // water (effect: % of the growing time saved)
            [4] = new Spell(1, MANA, 10, 0, 20),        // water all
            [6] = new Spell(1, 0, 0, 0, 0),             // sow
            [8] = new Spell(1, 0, 0, 0, 0),             // sow all (the client casts it as 6)
            [9] = new Spell(1, 0, 0, 0, 0),             // harvest
            [11] = new Spell(1, MANA, 10, 0, 0),        // harvest all
            [18] = new Spell(1, GOLD, 50, 3600, 0),     // clean a blocked tile (duration: cleaning time)
            [19] = new Spell(1, RUBIES, 2, 0, 0),       // finish the cleaning now
            [20] = new Spell(1, MANA, 50, 86400, 10),   // zones
            [21] = new Spell(1, MANA, 50, 86400, 10),
            [22] = new Spell(1, MANA, 50, 86400, 10),
            [217] = new Spell(1, MANA, 50, 86400, 10),
            [25] = new Spell(1, RUBIES, 5, 86400, 5),   // fairy
            [30] = new Spell(1, 0, 0, 0, 0),            // remove plants
            [43] = new Spell(1, 76, 1, 0, 25),          // dung sack
            [44] = new Spell(1, 77, 1, 0, 50),          // dung sack XXL
            [65] = new Spell(1, MANA, 20, 86400, 0),    // withering aura
            [66] = new Spell(1, 0, 0, 0, 0),
            [67] = new Spell(1, 0, 0, 0, 0)             // revive (costs the answered unwither_costs in rubies)
        };
        public Tile[] Garden = new Tile[81];                                              // index x*9+y
        public int ZoneType, ZoneLevel;
        public DateTime ZoneUntil, AuraUntil, NextAdAt;
        public List<DateTime> Fairies = new List<DateTime>();
        public Dictionary<int, Building> Buildings = new Dictionary<int, Building>
        {
            [2] = new Building(), [3] = new Building(), [DEPOT] = new Building { Position = 0, Level = 1 }, [5] = new Building()
        };
        public DateTime PhaseEnd, LastWater, PowerUpUntil;
        public bool WateredInPhase;
        public int Waterings;
        public DailyGame Wheel = new DailyGame(), Teller = new DailyGame();
        public int PaidCards, FreeCards, Scratched;
        public DateTime MushroomsSince = DateTime.UtcNow;
        public int HarvestToday;
        public DateTime AssistantStart;
        public int AssistantDuration, AssistantPaidHours;
        public int LoginCount;
        public DateTime LastLoginDay;
        public Dictionary<int, int> Packages = new Dictionary<int, int> { [1001] = 20, [1002] = 50, [1003] = 110, [1004] = 240, [1005] = 500, [1006] = 1100 };
        public HashSet<string> PaidOrders = new HashSet<string>(), HandledOrders = new HashSet<string>();
        public List<string> Events = new List<string>();

        public static readonly int[] PlantIds = Enumerable.Range(101, 60).Where(i => i != 123 && i != 137 && i != 152 && i != 154 && i != 156 && i != 158).ToArray();
        public static readonly BuildingType[] BuildingTypes =
        {
            new BuildingType(1, 0, 1f, 10, 1), new BuildingType(2, 5, 1f, 10, 5), new BuildingType(3, 5, 1f, 10, 5),
            new BuildingType(4, 100, 1f, 20, 5), new BuildingType(5, 5, 1f, 10, 5)
        };
        public static readonly int[] AuraBonus = { 10, 15, 20, 25, 30, 35, 40, 45, 50, 55 };
        public static readonly Dictionary<int, int> ZoneOfSpell = new Dictionary<int, int> { [20] = 2, [21] = 3, [22] = 1, [217] = 4 };

        public Player()
        {
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // last row: the payment tiles of the extended field; column 8: the five kinds of blocked tiles
                    Garden[x * 9 + y] = new Tile { Type = y == 8 ? PAYMENT_TILE : x == 8 && y < 5 ? 95 + y : EMPTY };
                }
            }
        }

        // the game sends Utilities.HashSHA1 of the typed password: lower-case SHA-1 hex
        public static string Sha1Hex(string s) => Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(s)));

        public static Plant PlantOf(int id)
        {
            int i = Array.IndexOf(PlantIds, id);
            return i < 0 ? null : new Plant(id, id == 139 ? MIRAGIE : MANA, id >= 151 && id <= 157 ? 4 : 0, 5 + 5 * i, 1 + i / 2, 1 + i / 5, 2, 1 + i / 4, 600 * (1 + i % 6));
        }

        public int Res(int type) => Resources.TryGetValue(type, out int n) ? n : 0;

        public void Add(int type, int amount) => Resources[type] = Res(type) + amount;

        public void Pay(int type, int amount)
        {
            if (Res(type) < amount)
            {
                throw new Fail(17, "not enough resources");
            }
            Add(type, -amount);
        }

        public static int Threshold(int level) => 50 * level * (level - 1);

        public int Level
        {
            get
            {
                int level = 1;
                while (Threshold(level + 1) <= Res(XP))
                {
                    level++;
                }
                return level;
            }
        }

        // the client's own CUser.GetDepotCapacity rule, over the depot bonus of get_const_data
        public static int BuildingBonus(int type, int level)
        {
            BuildingType b = BuildingTypes[type - 1];
            return type == DEPOT ? (int)Math.Round((b.Bonus * (level + 1) + level * level) * b.Factor) + 1 : b.Bonus * level;
        }

        public int FreeDepot() => BuildingBonus(DEPOT, Buildings[DEPOT].Level) - PlantIds.Sum(Res);

        public Tile TileAt(int x, int y) => Garden[x * 9 + y];

        public static bool IsPlant(Tile t) => t.Type > EMPTY;

        public static bool IsRipe(Tile t, DateTime now) => IsPlant(t) && t.RipeAt <= now;

        public static bool IsWithered(Tile t, DateTime now) => IsPlant(t) && t.CanWither && now > t.RipeAt.AddSeconds(TIME_TO_WITHER);

        public static void Clear(Tile t)
        {
            t.Type = EMPTY;
            t.CleanUntil = default;
            t.Watered = t.CanWither = t.SpeedUsed = false;
        }

        public static int Secs(DateTime until, DateTime now) => until > now ? (int)Math.Ceiling((until - now).TotalSeconds) : 0;

        public int UnwitherCosts(DateTime now) => Garden.Count(t => IsWithered(t, now));

        // speeds up a growing plant: the rest of its growing time times factor
        public static void Speed(Tile t, DateTime now, float factor)
        {
            if (IsPlant(t) && t.RipeAt > now)
            {
                t.RipeAt = now.AddTicks((long)((t.RipeAt - now).Ticks * factor));
            }
        }

        // x,y,resource_type_id,growth_progress,growth_until,clean_field_until,flag (see /work/notes/CONTRACTS.md)
        public string Row(int x, int y, DateTime now)
        {
            Tile t = TileAt(x, y);
            float progress = 0;
            long until = 0;
            if (IsPlant(t))
            {
                progress = t.RipeAt <= now ? 1f : (float)((now - t.SownAt).TotalSeconds / (t.RipeAt - t.SownAt).TotalSeconds);
                until = (long)Math.Floor((t.RipeAt - now).TotalMilliseconds);
                until = t.RipeAt <= now ? Math.Min(until, -1) : until;
            }
            int flag = (t.Watered ? 1 : 0) | (t.CanWither ? 2 : 0) | (t.SpeedUsed ? 256 : 0);
            return string.Join(",", x, y, t.Type, progress.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture), until, Secs(t.CleanUntil, now), flag);
        }

        // what passes with time: cleanings and buildings finish, zones end, a new day and a new tree phase begin
        public void Tick(DateTime now)
        {
            foreach (Tile t in Garden.Where(t => t.CleanUntil != default && t.CleanUntil <= now))
            {
                t.Type = EMPTY;
                t.CleanUntil = default;
            }
            foreach (Building b in Buildings.Values.Where(b => b.ReadyAt != default && b.ReadyAt <= now))
            {
                b.Level++;
                b.ReadyAt = default;
            }
            if (ZoneUntil <= now)
            {
                ZoneType = ZoneLevel = 0;
            }
            Fairies.RemoveAll(f => f <= now);
            if (now >= PhaseEnd)
            {
                PhaseEnd = now.Date.AddDays(1);
                WateredInPhase = false;
            }
            if (Day != now.Date)
            {
                Day = now.Date;
                Wheel.Attempts = Teller.Attempts = HarvestToday = 0;
                FreeCards = 1;
            }
        }
    }
}
