// Stand-in for the game's server (the game's own backend cannot be had): the garden. Tiles change through
// AcademyInterface/cast_spell with the spell ids the client sends (GardenView.cs, Enums.SpellTypes); rows as /work/notes/CONTRACTS.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class Server
    {
        static readonly int[] CleanLevel = { 1, 3, 2, 4, 5 };      // spell level cleaning blocked tile 95..99 needs (as BlockedTile.IsCleanableBySpell)

        string[] Tiles() => new[] { "x,y,resource_type_id,growth_progress,growth_until,clean_field_until,flag" }
            .Concat(Enumerable.Range(0, 81).Select(i => Player.Row(i / 9, i % 9, Now))).ToArray();

        object GardenMap() => new { yard_id = Player.YardId, tiles = Tiles() };

        object Zone() => new { zone_type_id = Player.ZoneType, level = Player.ZoneLevel, remaining_time = Secs(Player.ZoneUntil) };

        void RegisterGardenCalls()
        {
            On("GardenInterface", "get_garden", p => new
            {
                yard_id = Player.YardId, tiles = Tiles(), zone = Zone(), withering_until = Secs(Player.AuraUntil), time_to_wither = Player.TIME_TO_WITHER
            });
            On("GardenInterface", "confirm_fairy_count", p => new
            {
                fairy_info = Player.Fairies.Select(Secs).ToArray(), current_fairies = Player.Fairies.Count, fairy_bonus = 1 - Player.Fairies.Count * Player.FAIRY_BONUS / 100
            });
            // the game shows the interval in minutes and the bonuses in per cent
            On("ProfileInterface", "get_time_to_next_ad_playback", p => new
            {
                next_pb = Secs(Player.NextAdAt), grow_bonus = Player.GROW_BONUS * 100, grow_bonus_reduced = Player.GROW_BONUS_REDUCED * 100, interval = Player.AD_INTERVAL / 60
            });
            // a watched video speeds up the growing plants, less so those sped up before
            On("ProfileInterface", "set_video_playback_complete", p =>
            {
                if (Player.NextAdAt > Now)
                {
                    throw new Fail(7, "no video bonus yet");
                }
                foreach (Tile t in Player.Garden.Where(t => Player.IsPlant(t) && t.RipeAt > Now))
                {
                    Player.Speed(t, Now, 1 - (t.SpeedUsed ? Player.GROW_BONUS_REDUCED : Player.GROW_BONUS));
                    t.SpeedUsed = true;
                }
                Player.NextAdAt = Now.AddSeconds(Player.AD_INTERVAL);
                return new { garden_map = GardenMap(), time_to_next_ad_playback = Player.AD_INTERVAL };
            });
        }

        // param0 spell type, param1 "[[x,y],...]" or "null", param2 seed type (sow), ruby costs (revive; -1 asks for them) or -1
        object CastSpell(string[] p)
        {
            DateTime now = Now;
            int spell = int.Parse(p[0]), extra = int.Parse(p[2]);
            if (!Player.Spells.TryGetValue(spell, out Spell s))
            {
                throw new Fail(7, "unknown spell");
            }
            int[][] targets = p[1] == "null" ? new int[0][] : JsonSerializer.Deserialize<int[][]>(p[1]);
            if (targets.Any(c => c[0] < 0 || c[0] > 8 || c[1] < 0 || c[1] > 8))
            {
                throw new Fail(7, "no such tile");
            }
            Tile[] tiles = targets.Select(c => Player.TileAt(c[0], c[1])).ToArray();
            if (Player.Res(s.CostType) < s.Cost)
            {
                throw new Fail(17, "not enough resources");
            }
            Dictionary<int, float> plants = new Dictionary<int, float>();
            Dictionary<int, int> resources = new Dictionary<int, int>();
            int xp = 0, affected = 0;
            switch (spell)
            {
                case 2:     // water, water all: the rest of the growing time shrinks
                case 4:
                    foreach (Tile t in (spell == 4 ? Player.Garden : tiles).Where(t => Player.IsPlant(t) && !t.Watered && t.RipeAt > now))
                    {
                        Player.Speed(t, now, Player.WATER_FACTOR);
                        t.Watered = true;
                        affected++;
                    }
                    break;

                case 6:     // sow the seeds of type extra on the empty tiles
                    Plant plant = Player.PlantOf(extra);
                    if (plant == null || plant.Level > Player.Level)
                    {
                        throw new Fail(7, "cannot sow this");
                    }
                    List<Tile> empty = tiles.Where(t => t.Type == Player.EMPTY).ToList();
                    Player.Pay(extra, empty.Count);
                    foreach (Tile t in empty)
                    {
                        Player.Clear(t);
                        t.Type = extra;
                        t.SownAt = now;
                        t.RipeAt = now.AddSeconds(plant.GrowthSeconds);
                        t.CanWither = Player.AuraUntil > now;
                    }
                    affected = empty.Count;
                    break;

                case 9:     // harvest, harvest all: seeds into the depot, XP, mana or miragie (more under the aura, with fairies)
                case 11:
                    List<Tile> ripe = (spell == 11 ? Player.Garden : tiles).Where(t => Player.IsRipe(t, now) && !Player.IsWithered(t, now)).ToList();
                    if (ripe.Sum(t => Player.PlantOf(t.Type).HarvestSeeds) > Player.FreeDepot())
                    {
                        throw new Fail(46, "capacity limit reached");
                    }
                    foreach (Tile t in ripe)
                    {
                        Plant c = Player.PlantOf(t.Type);
                        int percent = 100 + (t.CanWither ? Player.AuraBonus[Player.Spells[65].Level - 1] : 0) + (c.HarvestType == MANA ? (int)(Player.Fairies.Count * Player.FAIRY_BONUS) : 0);
                        plants[t.Type] = plants.GetValueOrDefault(t.Type) + c.HarvestSeeds;
                        resources[c.HarvestType] = resources.GetValueOrDefault(c.HarvestType) + c.HarvestAmount * percent / 100;
                        xp += c.HarvestXp;
                        Player.Clear(t);
                    }
                    foreach (KeyValuePair<int, float> kv in plants)
                    {
                        Player.Add(kv.Key, (int)kv.Value);
                    }
                    foreach (KeyValuePair<int, int> kv in resources)
                    {
                        Player.Add(kv.Key, kv.Value);
                    }
                    Player.Add(XP, xp);
                    affected = ripe.Count;
                    break;

                case 18:    // start cleaning blocked tiles
                    if (tiles.Any(t => t.Type < 95 || t.Type > 99 || t.CleanUntil != default || s.Level < CleanLevel[t.Type - 95]))
                    {
                        throw new Fail(7, "not cleanable");
                    }
                    Array.ForEach(tiles, t => t.CleanUntil = now.AddSeconds(s.Duration));
                    affected = tiles.Length;
                    break;

                case 19:    // finish cleaning now
                    if (tiles.Any(t => t.CleanUntil == default))
                    {
                        throw new Fail(7, "not being cleaned");
                    }
                    Array.ForEach(tiles, Player.Clear);
                    affected = tiles.Length;
                    break;

                case 20:    // zones: the same zone again raises its level, another one replaces it
                case 21:
                case 22:
                case 217:
                    Player.ZoneLevel = Player.ZoneType == Player.ZoneOfSpell[spell] ? Math.Min(Player.ZoneLevel + 1, 3) : 1;
                    Player.ZoneType = Player.ZoneOfSpell[spell];
                    Player.ZoneUntil = now.AddSeconds(s.Duration);
                    break;

                case 25:    // a fairy for the spell's duration
                    Player.Fairies.Add(now.AddSeconds(s.Duration));
                    break;

                case 30:    // remove growing or withered plants
                    foreach (Tile t in tiles.Where(t => Player.IsPlant(t) && (!Player.IsRipe(t, now) || Player.IsWithered(t, now))))
                    {
                        Player.Clear(t);
                        affected++;
                    }
                    break;

                case 43:    // dung: every growing plant saves effect % of its rest
                case 44:
                    foreach (Tile t in Player.Garden.Where(t => Player.IsPlant(t) && t.RipeAt > now))
                    {
                        Player.Speed(t, now, 1 - s.Effect / 100f);
                        affected++;
                    }
                    break;

                case 65:    // withering aura on: bigger harvests, but ripe plants wither after TIME_TO_WITHER
                case 66:    // and off
                    if (Player.AuraUntil > now == (spell == 65))
                    {
                        throw new Fail(7, "aura already " + (spell == 65 ? "on" : "off"));
                    }
                    Player.AuraUntil = spell == 65 ? now.AddSeconds(s.Duration) : default;
                    foreach (Tile t in Player.Garden.Where(t => Player.IsPlant(t) && !Player.IsWithered(t, now)))
                    {
                        t.CanWither = spell == 65;
                    }
                    break;

                case 67:    // revive the withered plants for unwither_costs rubies (-1: only asks for the costs)
                    if (extra >= 0)
                    {
                        Player.Pay(RUBIES, Player.UnwitherCosts(now));
                        foreach (Tile t in Player.Garden.Where(t => Player.IsWithered(t, now)))
                        {
                            t.RipeAt = now;
                            t.CanWither = false;
                            affected++;
                        }
                    }
                    break;
            }
            if (s.Cost > 0)
            {
                Player.Add(s.CostType, -s.Cost);
            }
            return new
            {
                garden_map = GardenMap(), zone_data = Zone(), added_plants = plants, add_resources = resources, added_xp = xp,
                added_mana = resources.GetValueOrDefault(MANA), affected_tiles = affected, unwither_costs = Player.UnwitherCosts(now)
            };
        }
    }
}
