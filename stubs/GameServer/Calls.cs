// Stand-in for the game's server (the game's own backend cannot be had): its answers to the client's calls,
// each computed from the one player's state and the call's parameters (gaps/server-calls.md §5). The garden is in Garden.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class Server
    {
        const int GOLD = Player.GOLD, RUBIES = Player.RUBIES, MANA = Player.MANA, XP = Player.XP;
        const int FIRST_LOGIN_RUBIES = 5, TREE_PAYMENT = 10, INSTANT_UPGRADE = 5, FINISH_WORK = 2, WHEEL_PRICE = 5, TELLER_PRICE = 3;
        const int MUSHROOM_SECONDS = 1800, MAX_MUSHROOMS = 12, MAX_MUSHROOM_HARVESTS = 5, MUSHROOM_HARVEST_COSTS = 5;
        static readonly string[] Regions = { "DE", "GB", "US", "II", "IT", "FR", "ES", "PT", "BR", "NL", "RU", "PL" };
        static readonly int[] Mushrooms = { 51, 52, 53, 54 };
        static readonly Dictionary<int, int> CardPrices = new Dictionary<int, int> { [1] = 5, [3] = 12, [5] = 15 };
        // reward id, amount, resource type it adds to
        static readonly int[][] WheelRewards = { new[] { 12, 100, GOLD }, new[] { 1, 50, MANA }, new[] { 2, 1, RUBIES }, new[] { 13, 0, 0 } };
        static readonly int[][] TellerRewards = { new[] { 1, 150, GOLD }, new[] { 2, 60, MANA }, new[] { 4, 5, 101 }, new[] { 13, 1, RUBIES } };
        static readonly object NoWeeklyPrize = new { price_possible = 0, end_time = 0, icon_id = 0, amount = 0f, product_group = 0 };

        static DateTime Now => DateTime.UtcNow;

        static int Secs(DateTime until) => Player.Secs(until, Now);

        static int GroupOf(int type) => type == GOLD ? 1 : type == RUBIES ? 2 : type >= 101 && type <= 160 ? 4 : type >= 51 && type <= 56 ? 10 : type == 76 || type == 77 ? 11 : 3;

        static int UpgradeCosts(int level) => 100 * (level + 1) * (level + 1);

        static int UpgradeSeconds(int level) => 600 * (level + 1);

        void On(string iface, string function, Func<string[], object> handler) => m_calls[iface + "/" + function] = handler;

        void RegisterCalls()
        {
            On("UserInterface", "login", p => Login(p[1], p[2]));
            On("UserInterface", "logout", p => { Player.LoggedIn = false; return null; });
            On("UserInterface", "get_holiday_left", p => new
            {
                max_holiday = 14, holiday_days_taken = Player.HolidayDaysTaken, holiday_active = Player.HolidayUntil > Now ? 1 : 0,
                current_holiday_end_in = Secs(Player.HolidayUntil), current_holiday_days = (Secs(Player.HolidayUntil) + 86399) / 86400
            });
            On("UserInterface", "stop_holiday", p => { Player.HolidayUntil = default; return null; });
            On("UserInterface", "facebook_login", p => Player.FacebookId != "" && p[1] == Player.FacebookId ? LoggedIn() : throw new Fail(110, "no user with this Facebook id"));
            On("UserInterface", "facebook_connect", p => { Login(p[1], p[2]); Player.FacebookId = p[3]; return new { }; });
            On("UserInterface", "get_user_by_facebook_id", p => Player.FacebookId != "" && p[1] == Player.FacebookId ? Player.UserId : throw new Fail(110, "no user with this Facebook id"));

            On("RealmInterface", "get_realm_info", p =>
            {
                CheckVersion();
                return new
                {
                    realm_name = "Local", realm_short_name = "local", server_status_title = "Status:", server_status_text = "online",
                    pingpong = new { registeredUsers = 1, activeUsers30Days = Player.LastLoginDay > Now.AddDays(-30) ? 1 : 0 }, users_online = Player.LoggedIn ? 1 : 0
                };
            });
            On("RealmInterface", "get_all_realms", p => new { realms = Regions.ToDictionary(r => r, r => new[] { new { name = "Local", url = "http://" + m_host } }) });
            On("RealmInterface", "get_current_version", p => { CheckVersion(); return Player.Version; });

            On("GameGlobalInterface", "get_const_data", p => new
            {
                bonus = new[] { "building_type_id,bonus,bonus_factor,max_level,max_art_level,art_levels" }
                    .Concat(Player.BuildingTypes.Select(b => string.Join(",", b.Id, b.Bonus, b.Factor.ToString("0.0##", CultureInfo.InvariantCulture), b.MaxLevel, b.MaxLevel, b.ArtLevels))),
                plants = new
                {
                    list = new[] { "resource_type_id,harvest_resource_type_id,zone_type_id,seed_costs,character_level,amount,harvest_amount,harvest_seeds,harvest_xp,season_flag,source_flag,growth_duration" }
                        .Concat(Player.PlantIds.Select(Player.PlantOf).Select(c => string.Join(",", c.Id, c.HarvestType, c.Zone, c.SeedCosts, c.Level, 1, c.HarvestAmount, c.HarvestSeeds, c.HarvestXp, 0, 0, c.GrowthSeconds))),
                    fairy_bonus = 1f,
                    growth_duration_factors = new { global = 1f, water = Player.WATER_FACTOR, water_mana = Player.WATER_FACTOR, transformation = 1f }
                }
            });
            On("GameGlobalInterface", "get_client_properties", p => new
            {
                plant_withering_aura_duration = Player.Spells[65].Duration, plant_withering_aura_bonus = string.Join(",", Player.AuraBonus),
                magic_mushrooms_harvest_all_costs = MUSHROOM_HARVEST_COSTS
            });

            // one CSV row per spell; cast_cost is HTML-escaped JSON with at most one entry; cast_count (column 13): casts the stock allows
            On("AcademyInterface", "get_user_spells", p => new[] { "spell_type_id,spell_level,cast_cost,duration,effect_value,unused5,unused6,unused7,unused8,unused9,unused10,unused11,unused12,cast_count" }
                .Concat(Player.Spells.Select(kv => string.Join(",", kv.Key, kv.Value.Level, kv.Value.Cost > 0 ? $"{{&quot;{kv.Value.CostType}&quot;:{kv.Value.Cost}}}" : "[]",
                    kv.Value.Duration, kv.Value.Effect, 0, 0, 0, 0, 0, 0, 0, 0, kv.Value.Cost > 0 ? Player.Res(kv.Value.CostType) / kv.Value.Cost : 0))));
            On("AcademyInterface", "cast_spell", CastSpell);

            On("VillageTreeInterface", "get_village_tree", p => new
            {
                last_water_username = Player.LastWater == default ? "" : Player.Name, phase_until = Secs(Player.PhaseEnd),
                last_water_time = Player.LastWater == default ? 0 : -(long)(Now - Player.LastWater).TotalSeconds, watered_in_this_phase = Player.WateredInPhase ? 1 : 0,
                growth_bonus = Math.Min(Player.Waterings, 100), max_growth_bonus = 100, water_power_up_until = Secs(Player.PowerUpUntil),
                xp_for_watering = 10, xp_for_max_watering = 20, mana_for_watering = 5, mana_for_max_watering = 10
            });
            On("VillageTreeInterface", "water_tree", p =>
            {
                if (Player.WateredInPhase)
                {
                    throw new Fail(7, "the tree is already watered in this phase");
                }
                bool power = Player.PowerUpUntil > Now;
                int xp = power ? 20 : 10, mana = power ? 10 : 5;
                Player.Add(XP, xp);
                Player.Add(MANA, mana);
                Player.WateredInPhase = true;
                Player.Waterings++;
                Player.LastWater = Now;
                return new { inhabitant_list = new[] { new { id = Player.UserId, xp, lumerium = mana } }, tree_level = 1 + Player.Waterings / 10 };
            });
            On("VillageTreeInterface", "apply_payment", p =>
            {
                Player.Pay(RUBIES, TREE_PAYMENT);
                Player.PowerUpUntil = (Player.PowerUpUntil > Now ? Player.PowerUpUntil : Now).AddDays(1);
                return null;
            });

            On("ScratchCardInterface", "get_card_balance", p => CardBalance());
            On("ScratchCardInterface", "buy_cards", p =>
            {
                int count = int.Parse(p[0]);
                if (!CardPrices.TryGetValue(count, out int price))
                {
                    throw new Fail(7, "no such packet");
                }
                if (Player.Res(RUBIES) < price)
                {
                    // BuyScratchCardsScreen reads result.error_code only when the answer fails to populate after "result" was read
                    throw new Fail(17, "not enough rubies") { Body = "{\"result\":{\"result_code\":1,\"error_code\":17},\"paid_cards\":null,\"free_cards\":null}" };
                }
                Player.Pay(RUBIES, price);
                Player.PaidCards += count;
                return CardBalance();
            });
            On("ScratchCardInterface", "scratch", p =>
            {
                if (Player.FreeCards + Player.PaidCards == 0)
                {
                    throw new Fail(17, "no scratch card left");
                }
                if (Player.FreeCards > 0)
                {
                    Player.FreeCards--;
                }
                else
                {
                    Player.PaidCards--;
                }
                (int type, int amount) = new[] { (GOLD, 200), (MANA, 50), (RUBIES, 2), (101, 5) }[Player.Scratched++ % 4];
                Player.Add(type, amount);
                return new { prize = new { prize_type_id = 1, prize_type_parameter = type, amount }, weekly_prize = NoWeeklyPrize, card_balance = CardBalance() };
            });

            On("GatherItemInterface", "get_mushroom_data", p => new
            {
                mushroom_map = MushroomMap(), mushroom_balance = Mushrooms.ToDictionary(t => t, Player.Res), next_change = NextMushroom(),
                harvest_data = new { harvest_today = Player.HarvestToday, max_harvest_per_day = MAX_MUSHROOM_HARVESTS, harvest_all_for_free = Player.HarvestToday == 0 ? 1 : 0 },
                collectable_data = new[] { "gather_item_type_id,rareness_type,collected" }
            });
            On("GatherItemInterface", "harvest_all_mushrooms", p =>
            {
                if (Player.HarvestToday >= MAX_MUSHROOM_HARVESTS)
                {
                    throw new Fail(7, "no harvest left today");
                }
                Dictionary<int, int> change = MushroomMap().Values.GroupBy(m => m.gather_item_type_id).ToDictionary(g => g.Key, g => g.Count());
                if (Mushrooms.Sum(Player.Res) + change.Values.Sum() > Player.BuildingBonus(Player.DEPOT, Player.Buildings[Player.DEPOT].Level))
                {
                    throw new Fail(46, "capacity limit reached");
                }
                Player.Pay(RUBIES, Player.HarvestToday == 0 ? 0 : MUSHROOM_HARVEST_COSTS);
                foreach (KeyValuePair<int, int> kv in change)
                {
                    Player.Add(kv.Key, kv.Value);
                }
                Player.MushroomsSince = Now;
                Player.HarvestToday++;
                return new
                {
                    mushroom_map = MushroomMap(), next_change = NextMushroom(), harvest_today = Player.HarvestToday, resource_change = change,
                    harvest_all_for_free = 0, collectable_harvested = 0
                };
            });

            On("WheelOfFortuneInterface", "must_pay", p => MustPay(Player.Wheel, WHEEL_PRICE));
            On("WheelOfFortuneInterface", "get_stop_point", p => { int[] r = Draw(Player.Wheel, WHEEL_PRICE, WheelRewards); return new { reward_id = r[0], amount = r[1] }; });
            On("WheelOfFortuneInterface", "add", p => { Book(Player.Wheel, WHEEL_PRICE); return new { number_of_attempts = Player.Wheel.Attempts }; });
            On("FortuneTellerInterface", "must_pay", p => MustPay(Player.Teller, TELLER_PRICE));
            On("FortuneTellerInterface", "get_price", p => { int[] r = Draw(Player.Teller, TELLER_PRICE, TellerRewards); return new { reward_id = r[0], amount = r[1], object_id = r[2] > 100 ? r[2] : 0 }; });
            On("FortuneTellerInterface", "add", p => { Book(Player.Teller, TELLER_PRICE); return null; });

            On("BuildingInterface", "get_building", p =>
            {
                if (int.Parse(p[0]) != Player.YardId)
                {
                    throw new Fail(7, "no such yard");
                }
                (int type, Building b) = BuildingOf(p[1]);
                return new
                {
                    empty = b.Position < 0 ? 1 : 0, building_position_id = Math.Max(b.Position, 0), construction_complete = b.ReadyAt == default ? -1L : Secs(b.ReadyAt),
                    current_upgrade_duration = UpgradeSeconds(b.Level), current_upgrade_costs = UpgradeCosts(b.Level), level = b.Level,
                    current_bonus = Player.BuildingBonus(type, b.Level), next_bonus = Player.BuildingBonus(type, b.Level + 1),
                    upgrade_possible = b.Level < Player.BuildingTypes[type - 1].MaxLevel - 1 ? 1 : 0
                };
            });
            On("BuildingInterface", "get_unused_buildings", p => Player.Buildings.Where(kv => kv.Value.Position < 0)
                .ToDictionary(kv => kv.Key, kv => new { costs = UpgradeCosts(0), time = UpgradeSeconds(0) }));
            On("BuildingInterface", "build_or_upgrade", p =>
            {
                (int type, Building b) = BuildingOf(p[0]);
                int position = int.Parse(p[1]);
                if (b.ReadyAt != default || b.Position >= 0 && b.Level >= Player.BuildingTypes[type - 1].MaxLevel - 1)
                {
                    throw new Fail(7, "cannot be upgraded now");
                }
                if (b.Position < 0 && (position < 0 || position > 3 || Player.Buildings.Values.Any(o => o.Position == position)))
                {
                    throw new Fail(60, "no free building slot");
                }
                Player.Pay(GOLD, UpgradeCosts(b.Level));
                b.Position = b.Position < 0 ? position : b.Position;
                b.ReadyAt = Now.AddSeconds(UpgradeSeconds(b.Level));
                return null;
            });
            On("BuildingInterface", "instant_upgrade", p =>
            {
                Building b = Upgrading(p[0]);
                Player.Pay(RUBIES, INSTANT_UPGRADE);
                b.Level++;
                b.ReadyAt = default;
                return null;
            });
            On("BuildingInterface", "cancel_build", p =>
            {
                Building b = Upgrading(p[0]);
                Player.Add(GOLD, UpgradeCosts(b.Level));
                b.ReadyAt = default;
                b.Position = b.Level == 0 ? -1 : b.Position;
                return null;
            });
            On("BuildingInterface", "swap_building_positions", p =>
            {
                Building first = BuildingOf(p[0]).b, second = BuildingOf(p[1]).b;
                if (first.Position < 0 || second.Position < 0)
                {
                    throw new Fail(7, "both buildings must stand");
                }
                (first.Position, second.Position) = (second.Position, first.Position);
                return null;
            });

            // Google Play's purchase JSON; accepted only when a test marked the order (or its token) paid
            On("PaymentInterface", "buy_product", p =>
            {
                JsonElement purchase;
                try
                {
                    purchase = JsonDocument.Parse(p[0]).RootElement;
                }
                catch (JsonException)
                {
                    throw new Fail(7, "no purchase data");
                }
                string order = purchase.GetProperty("orderId").GetString();
                string token = purchase.TryGetProperty("purchaseToken", out JsonElement t) ? t.GetString() : "";
                int success = 0;
                if (Player.HandledOrders.Contains(order))
                {
                    success = 3;
                }
                else if (Player.PaidOrders.Contains(order) || Player.PaidOrders.Contains(token))
                {
                    Player.Add(RUBIES, Player.Packages[int.Parse(purchase.GetProperty("productId").GetString())]);
                    Player.HandledOrders.Add(order);
                    success = 1;
                }
                return new[] { new { success, orderId = order } };
            });
            On("CommServerEventInterface", "send_event", p => { Player.Events.Add(p[0]); return null; });

            On("ProfileInterface", "get_common_data", p =>
            {
                int level = Player.Level;
                return new
                {
                    character_level = level, profile_name = Player.Name, user_id = Player.UserId.ToString(), current_level_xp = Player.Res(XP) - Player.Threshold(level),
                    xp_for_leveling = Player.Threshold(level + 1) - Player.Threshold(level), gender = Player.Gender
                };
            });
            On("ProfileInterface", "get_plus_features", p => new { active_accounts = Player.Accounts.Where(a => a.Value > Now).ToDictionary(a => a.Key, a => new { until = Secs(a.Value) }) });
            On("ProfileInterface", "get_assistant_info", p => new
            {
                min_duration = Player.ASSISTANT_MIN, max_duration = Player.ASSISTANT_MAX, assistant_duration = Player.AssistantDuration, assistant_until = AssistantLeft(),
                gold_per_hour = GoldPerHour(), work_done = Player.AssistantDuration > 0 && AssistantLeft() == 0 ? 1 : 0
            });
            On("ProfileInterface", "start_assistant_work", p =>
            {
                int seconds = int.Parse(p[0]);
                if (Player.AssistantDuration > 0 || seconds < Player.ASSISTANT_MIN || seconds > Player.ASSISTANT_MAX)
                {
                    throw new Fail(7, "cannot start this work");
                }
                Player.AssistantStart = Now;
                Player.AssistantDuration = seconds;
                Player.AssistantPaidHours = 0;
                return null;
            });
            // pays the whole hours worked and not yet paid
            On("ProfileInterface", "collect_assistant_gold", p =>
            {
                Working();
                int hours = (int)(Math.Min((Now - Player.AssistantStart).TotalSeconds, Player.AssistantDuration) / 3600) - Player.AssistantPaidHours;
                int gold = hours * GoldPerHour();
                Player.Add(GOLD, gold);
                Player.AssistantPaidHours += hours;
                Player.AssistantDuration = AssistantLeft() == 0 ? 0 : Player.AssistantDuration;
                return new { gold_collected = gold };
            });
            On("ProfileInterface", "abort_assistant_work", p => { Working(); Player.AssistantDuration = 0; return null; });
            On("ProfileInterface", "abort_assistant_work_mana", p => { Working(); Player.Pay(RUBIES, FINISH_WORK); Player.AssistantDuration = 0; return null; });

            On("ResourcesInterface", "get_resources", p => new
            {
                resource_groups = Player.Resources.Where(r => p[0] == "-1" || GroupOf(r.Key).ToString() == p[0]).GroupBy(r => GroupOf(r.Key))
                    .ToDictionary(g => g.Key, g => new { resources = g.ToDictionary(r => r.Key, r => new { amount = r.Value }) })
            });

            On("WelcomeInterface", "get_login_bonus", p => new
            {
                login_count = Player.LoginCount, bonus_resource_type = 0, bonus_remaining_duration = 0,
                bonus_list = Enumerable.Range(Math.Max(Player.LoginCount, 1), 4).ToDictionary(d => d, d => LoginBonus(d)),
                milestones = new[] { 7, 14, 21, 28 }.Select((d, i) => new { login_day = d, welcome_item_type_id = 1006 + i })
            });

            RegisterGardenCalls();
        }

        void CheckVersion()
        {
            if (float.TryParse(m_version, NumberStyles.Float, CultureInfo.InvariantCulture, out float version) && version < float.Parse(Player.MinVersion, CultureInfo.InvariantCulture))
            {
                throw new Fail(181, "update required");
            }
        }

        object Login(string email, string passwordHash)
        {
            if (!string.Equals(email, Player.Email, StringComparison.OrdinalIgnoreCase))
            {
                throw new Fail(12, "no such user");
            }
            if (!string.Equals(passwordHash, Player.PasswordHash, StringComparison.OrdinalIgnoreCase))
            {
                throw new Fail(13, "wrong password");
            }
            return LoggedIn();
        }

        // a login: the day's login bonus (the count goes on while logins are on following days) and the first login's gift
        object LoggedIn()
        {
            bool first = !Player.EverLoggedIn;
            Player.LoggedIn = Player.EverLoggedIn = true;
            if (Player.LastLoginDay != Now.Date)
            {
                Player.LoginCount = Player.LastLoginDay == Now.Date.AddDays(-1) ? Player.LoginCount + 1 : 1;
                Player.LastLoginDay = Now.Date;
                Player.Add(LoginBonus(Player.LoginCount).resource_type_id, LoginBonus(Player.LoginCount).amount);
            }
            Player.Add(RUBIES, first ? FIRST_LOGIN_RUBIES : 0);
            return new { mobile_first_login = new { payment_amount = first ? FIRST_LOGIN_RUBIES : 0, frontgarden_item_type_id = first ? 201 : 0 } };
        }

        // every 7th day rubies (welcome item LOGIN_BONUS_DAY_SPECIAL), otherwise gold
        static LoginBonusDay LoginBonus(int day) => day % 7 == 0 ? new LoginBonusDay(day, 1003, 2, RUBIES, day / 7) : new LoginBonusDay(day, 1002, 1, GOLD, 50 * day);

        record LoginBonusDay(int login_day, int welcome_item_type_id, int resource_group_id, int resource_type_id, int amount);

        object CardBalance() => new { paid_cards = Player.PaidCards, free_cards = Player.FreeCards };

        // a mushroom grows every MUSHROOM_SECONDS since the last harvest, on positions 1.., of the four kinds in turn
        Dictionary<int, Mushroom> MushroomMap()
        {
            int count = Math.Min(MAX_MUSHROOMS, (int)((Now - Player.MushroomsSince).TotalSeconds / MUSHROOM_SECONDS));
            return Enumerable.Range(0, count).ToDictionary(i => i + 1, i => new Mushroom(Mushrooms[i % 4], 1));
        }

        record Mushroom(int gather_item_type_id, int current_growth_state);

        int NextMushroom() => MUSHROOM_SECONDS - (int)((Now - Player.MushroomsSince).TotalSeconds % MUSHROOM_SECONDS);

        // the day's first try is free
        object MustPay(DailyGame game, int price) => new { price = game.Attempts == 0 ? 0 : price, number_of_attempts = game.Attempts, weekly_prize = NoWeeklyPrize };

        int[] Draw(DailyGame game, int price, int[][] rewards)
        {
            int[] reward = rewards[game.Spins % rewards.Length];
            if (game.Attempts > 0 && Player.Res(RUBIES) < price)
            {
                throw new Fail(17, "not enough rubies");
            }
            if (reward[2] > 100 && Player.FreeDepot() < reward[1])
            {
                throw new Fail(46, "capacity limit reached");
            }
            game.Spins++;
            return game.Pending = reward;
        }

        void Book(DailyGame game, int price)
        {
            if (game.Pending == null)
            {
                throw new Fail(7, "nothing drawn");
            }
            Player.Pay(RUBIES, game.Attempts == 0 ? 0 : price);
            if (game.Pending[2] != 0)
            {
                Player.Add(game.Pending[2], game.Pending[1]);
            }
            game.Attempts++;
            game.Pending = null;
        }

        (int type, Building b) BuildingOf(string type)
        {
            int t = int.Parse(type);
            return Player.Buildings.TryGetValue(t, out Building b) ? (t, b) : throw new Fail(7, "no such building");
        }

        Building Upgrading(string type)
        {
            Building b = BuildingOf(type).b;
            return b.ReadyAt != default ? b : throw new Fail(7, "not being built");
        }

        int AssistantLeft() => Player.AssistantDuration == 0 ? 0 : Secs(Player.AssistantStart.AddSeconds(Player.AssistantDuration));

        int GoldPerHour() => 10 + 5 * Player.Level;

        void Working()
        {
            if (Player.AssistantDuration == 0)
            {
                throw new Fail(7, "the assistant does not work");
            }
        }
    }
}
