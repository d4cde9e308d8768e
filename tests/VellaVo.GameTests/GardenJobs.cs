/*
 * Garden jobs played against the game client and its test server. Each test sets the server's
 * player, enters the garden through GardenWith or ToGarden, picks a spell with Choose, and taps or
 * drags over tiles placed on screen by TileOnScreen. It then waits until the client's tiles and
 * the server's player agree. All helpers share the one server player (Srv) and depend on call
 * order: the server is set up while the overview is shown, the client refreshes its resources and
 * spells, and only then is the garden entered so it loads the new tiles. Boxes are read and closed
 * with CloseBox, while Closed and SpellCooldown gate the next tap.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using BF_GUI;
using GameStates;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;
using static VellaVo.Enums;

namespace VellaVo.GameTests
{
    static partial class GameRun
    {
        // The garden from any state: the overview, its field button, the garden loaded; the video-ad info box closed.
        public static OverlayWorkMode ToGarden()
        {
            // The way through the overview is taken only when the client is elsewhere; a garden
            // already shown is reused, and the waits below still run in both cases.
            if (OnGame(() => StateManager.CurrentState) != States.WORK_MODE)
            {
                ToOverview();
                OverlayOverviewMode clOverview = (OverlayOverviewMode)OnGame(() => StateManager.GetDesktopPanel());
                // The field button sits in the overview's carousel, so TapEntry gets both the
                // carousel and the button to bring it to the front and tap it.
                TapEntry(Field<SlideSelection>(clOverview, "m_clSlideSelection"), Field<Control>(clOverview, "m_clBtOpenField"));
            }
            WaitForState(States.WORK_MODE);
            // Reaching the state is not enough: the garden's loading flag must also drop before
            // its panels are read, and this wait gets a longer limit than the others.
            WaitFor(() => StateManager.CurrentState == States.WORK_MODE && !Field<bool>(CurrentState(), "m_bLoadingData"), "the garden to load", 60);
            OverlayWorkMode clGarden = (OverlayWorkMode)OnGame(() => StateManager.GetDesktopPanel());
            // A video-ad info box can lie over the freshly loaded garden; its OK is tapped before
            // any other dialog is closed.
            if (OnGame(() => StateManager.GetTopMostPanel()) is VideoAdInfoScreen)
            {
                Tap(Field<Button>(WaitForPanel<VideoAdInfoScreen>(), "m_clBtOK"));
            }
            // Closes at most four left-over dialogs and stops at the first call that closes none;
            // the body is empty because CloseDialog does the work in the condition.
            for (int i = 0; i < 4 && CloseDialog(); i++)
            {
            }
            // The garden must have no sub-panel left, or a tap meant for a tile would reach the
            // box instead.
            WaitFor(() => Field<System.Collections.Generic.List<ControlPanel>>(clGarden, "m_lSubPanels").Count == 0, "no box over the garden");
            Settle();
            return clGarden;
        }
    }

    public partial class GameJobs
    {
        /// <summary>
        /// The server-side player the garden tests set up and check; it is the same object as P in
        /// the overview jobs.
        /// </summary>
        static GameServer.Player Srv => GameRun.Player;

        // The garden entered anew after the player's state on the server was set (the client loads resources and spells as
        // the world loading does).
        static OverlayWorkMode GardenWith(Action<GameServer.Player> fnSetup)
        {
            // The overview comes first so that ToGarden enters the garden anew and loads the tiles
            // set up below, rather than keeping the ones already shown.
            GameRun.ToOverview();
            fnSetup(Srv);
            // Resources and spells are refreshed on the game thread after the setup, so the seed
            // counts, mana and premium spells match the server before the garden loads.
            GameRun.OnGame(() => CUser.Instance.UpdateResourcesFromServer(true) && CUser.Instance.UpdateSpellsFromServer(true));
            return GameRun.ToGarden();
        }

        // An empty field, ten plants of 101 in stock, no aura, fairies, zone or premium account.
        static void Empty(GameServer.Player p)
        {
            // Only the 8 by 8 tiles with both coordinates below 8 are cleared; the client's garden
            // is 9 by 9 (J36c counts 81 tiles, J32 finds (8, 0) blocked), and the ninth row and
            // column are left as they are.
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 8; y++)
                    GameServer.Player.Clear(p.TileAt(x, y));
            // The starting numbers the tests count from: ten plants of 101, 100 mana and 20
            // rubies. For example, one sowing leaves 9 and a fairy leaves 15 rubies.
            p.Resources[101] = 10;
            p.Resources[GameServer.Player.MANA] = 100;
            p.Resources[GameServer.Player.RUBIES] = 20;
            // Both set to default, so no aura and no zone is running when the garden loads.
            p.AuraUntil = p.ZoneUntil = default;
            p.Fairies.Clear();
            // Without accounts the *_ALL spells stay disabled (J33); tests that need them add the
            // helper package, valid for one day.
            p.Accounts.Clear();
        }

        // A plant of 101 on the tile, ripe in iSeconds (in the past when negative).
        static void Sow(GameServer.Player p, int x, int y, int iSeconds)
        {
            GameServer.Tile t = p.TileAt(x, y);
            GameServer.Player.Clear(t);
            t.Type = 101;
            // The sowing lies 600 s before the earlier of now and the ripe time. iSeconds 600
            // gives sown 600 s ago and ripe in 600 s; -1 gives sown 601 s ago and ripe 1 s ago;
            // -18000 gives sown 18600 s ago.
            t.SownAt = DateTime.UtcNow.AddSeconds(Math.Min(iSeconds, 0) - 600);
            t.RipeAt = DateTime.UtcNow.AddSeconds(iSeconds);
        }

        // The middle of the tile on the screen, from the garden's view (as GardenView.ScreenToTilePos reads it back).
        static Point TileOnScreen(int x, int y)
        {
            // Zoom and view rectangle are read together on the game thread, so they belong to the
            // same state of the view.
            return GameRun.OnGame(() =>
            {
                float fZoom = GardenView.Instance.Zoom;
                Rectangle sView = GardenView.Instance.ViewRect;
                // x - y moves the point sideways and x + y moves it down; the view's origin is
                // subtracted and the result scaled by the zoom. Tile (4, 4) lands at ((507 -
                // view.X) * zoom, (115 + 272 - view.Y) * zoom).
                return new Point((int)((507 + 58 * (x - y) - sView.X) * fZoom), (int)((115 + 34 * (x + y) - sView.Y) * fZoom));
            });
        }

        static void TapTile(int x, int y)
        {
            Point s = TileOnScreen(x, y);
            GameRun.Tap(s.X, s.Y);
        }

        // A finger put on the first tile, moved over the others and lifted on the last.
        static void DragOver(params Point[] arTiles)
        {
            // Every tile is converted first, with the view as it stands before the finger goes
            // down.
            Point[] arScreen = arTiles.Select(t => TileOnScreen(t.X, t.Y)).ToArray();
            // One finger is pressed on the first tile, gets a Moved for each later tile including
            // the last, and is released on the last. A single tile gives Pressed and Released at
            // one point; an empty call throws on arScreen[0].
            GameRun.Touch(TouchLocationState.Pressed, arScreen[0].X, arScreen[0].Y);
            foreach (Point s in arScreen.Skip(1))
                GameRun.Touch(TouchLocationState.Moved, s.X, s.Y);
            GameRun.Touch(TouchLocationState.Released, arScreen[^1].X, arScreen[^1].Y);
        }

        static SpellScreen OpenSpells(OverlayWorkMode clGarden)
        {
            // The garden's spell button opens the spell screen, and the screen waited for is
            // returned to the caller.
            GameRun.Tap(GameRun.Field<Button>(clGarden, "m_clBtOpenSpellMenu"));
            return GameRun.WaitForPanel<SpellScreen>();
        }

        static Button SpellButton(SpellScreen clScreen, SpellTypes eSpell)
        {
            // Single throws unless exactly one button carries the spell type, so a missing or
            // doubled spell button fails the test here.
            return GameRun.Field<IList>(clScreen, "m_lButtons").Cast<Button>().Single(b => GameRun.Field<SpellTypes>(b, "m_eSpellType") == eSpell);
        }

        // The spell chosen in the spell screen (and for sowing, the seed in the seed screen).
        static void Choose(OverlayWorkMode clGarden, SpellTypes eSpell, ResourceTypes eSeed = ResourceTypes.NONE)
        {
            SpellScreen clScreen = OpenSpells(clGarden);
            GameRun.Tap(SpellButton(clScreen, eSpell));
            // Only sowing is given a seed. For it, the spell tap brings up the seed screen, and
            // the seed's entry is tapped through that screen's carousel.
            if (eSeed != ResourceTypes.NONE)
            {
                SeedsScreen clSeeds = GameRun.WaitForPanel<SeedsScreen>();
                SlideSelection clSlide = GameRun.Field<SlideSelection>(clSeeds, "m_clSrSeeds");
                // The entries are searched on the game thread; First throws when no entry holds
                // the seed.
                GameRun.TapEntry(clSlide, GameRun.OnGame(() => Enumerable.Range(0, clSlide.GetEntryCount()).Select(clSlide.GetEntryCtrl)
                    .First(b => GameRun.Field<ResourceTypes>(b, "m_eSeedType") == eSeed)));
            }
            // Done once no dialog is left over the garden and the client has the spell selected;
            // for sowing, both the spell screen and the seed screen must have closed.
            GameRun.WaitFor(() => Closed(clGarden) && CUser.Instance.SelectedSpell == eSpell, "the spell " + eSpell);
        }

        // the client's tile (on the game thread)
        static T Tile<T>(int x, int y) where T : GardenTile
        {
            // as T yields null when the tile is of another kind, which the waits rely on:
            // Tile<PlantTile> != null means a plant stands there.
            return VellaVo.Garden.Instance.GetTileContainer(x, y).GardenTile as T;
        }

        // The box shown over the garden: its text; OK closes it.
        static string CloseBox()
        {
            MessageBox clBox = GameRun.WaitForPanel<MessageBox>();
            // Joins the text of every text box under the box's master transform with newlines, so
            // callers can look for a message with Contains.
            string strText = GameRun.OnGame(() => string.Join("\n", GameRun.Controls(GameRun.Field<Control>(clBox, "m_clMasterTransform")).OfType<TextBox>().Select(t => t.Text)));
            GameRun.Tap(GameRun.Field<Button>(clBox, "m_clBtOk"));
            // Waits on the box's parent panel until its sub-panel list is empty, not on the box
            // itself.
            GameRun.WaitFor(() => Closed(GameRun.Field<Panel>(clBox, "m_clParent")), "the box to close");
            return strText;
        }

        // the answer's handling finished (it starts the tile's spell cooldown last), then the cooldown over
        static void SpellCooldown(int x, int y)
        {
            // Settle comes first because the cooldown starts at the end of the answer's handling.
            // A check before that could find no cooldown yet and return early.
            GameRun.Settle();
            GameRun.WaitFor(() => !VellaVo.Garden.Instance.GetTileContainer(x, y).IsSpellCooldownActive, "the spell cooldown");
        }

        // no dialog left over the panel (closing ones are gone)
        static bool Closed(Panel clPanel)
        {
            // True only when the panel's sub-panel list is empty; Gone in the overview jobs
            // instead checks a single panel against its parent's list.
            return GameRun.Field<System.Collections.Generic.List<ControlPanel>>(clPanel, "m_lSubPanels").Count == 0;
        }

        [Fact]
        public void J32_TheFieldButtonOpensTheGardenAsTheServerHasIt_TheVillageButtonAndBackReturn()
        {
            // A plant of 101, ripe in 600 s, at (4, 4) on an otherwise emptied field.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); });

            // The client's tiles follow the server: (4, 4) holds a growing plant of 101, (3, 3) is
            // empty, and (8, 0), outside the cleared 8 by 8 area, is blocked.
            Assert.Equal((ResourceTypes)101, GameRun.OnGame(() => Tile<PlantTile>(4, 4)).Type);
            Assert.True(GameRun.OnGame(() => Tile<PlantTile>(4, 4).IsGrowing()));
            Assert.IsType<BlockedTile>(GameRun.OnGame(() => Tile<GardenTile>(8, 0)));
            Assert.IsType<EmptyTile>(GameRun.OnGame(() => Tile<GardenTile>(3, 3)));
            // The village button leaves the garden for the overview.
            GameRun.Tap(GameRun.Field<Button>(clGarden, "m_clBtGoToOverviewMode"));
            GameRun.WaitForState(States.OVERVIEW_MODE);
            // the garden left behind updates its resource info no more
            Assert.False(GameRun.Field<System.Timers.Timer>(clGarden, "m_clTimerUpdateResourceInfo").Enabled);

            // The second way back: Escape in the garden also leads to the overview.
            GameRun.ToGarden();
            GameRun.Key(Keys.Escape);
            GameRun.WaitForState(States.OVERVIEW_MODE);
        }

        [Fact]
        public void J33_TheSpellButtonOpensTheSpells_ATapChoosesOne_PremiumSpellsAreOffWithoutAccount()
        {
            OverlayWorkMode clGarden = GardenWith(Empty);
            SpellScreen clScreen = OpenSpells(clGarden);
            // Without a premium account the water-all button is disabled, while the plain water
            // spell can still be tapped.
            Assert.False(GameRun.OnGame(() => SpellButton(clScreen, SpellTypes.SPELL_WATER_ALL).Enabled));

            GameRun.Tap(SpellButton(clScreen, SpellTypes.SPELL_WATER));
            GameRun.WaitFor(() => Closed(clGarden), "the spells to close");
            Assert.Equal(SpellTypes.SPELL_WATER, GameRun.OnGame(() => CUser.Instance.SelectedSpell));
            // After the choice, the spell menu button shows the chosen spell's icon. Its inactive
            // texture and source rectangle must equal the water spell's inactive icon.
            BF_Graphic.TileTexture clWater = GameRun.OnGame(() => TextureManager.GetSpellButtonIconTexture(SpellTypes.SPELL_WATER, Button.EVisualStates.VsInactive));
            BF_Graphic.TileTexture clShown = GameRun.Field<BF_Graphic.TileTexture[]>(GameRun.Field<Button>(clGarden, "m_clBtOpenSpellMenu"), "m_clTextures")[(int)Button.EVisualStates.VsInactive];
            Assert.Equal((clWater.m_clTextures[0], clWater.m_sRects[0]), (clShown.m_clTextures[0], clShown.m_sRects[0]));
        }

        [Fact]
        public void J34_TheInfoIconShowsTheSpellHelp()
        {
            SpellScreen clScreen = OpenSpells(GameRun.ToGarden());
            GameRun.Tap(SpellButton(clScreen, SpellTypes.SPELL_INFO));
            SpellHelpScreen clHelp = GameRun.WaitForPanel<SpellHelpScreen>();
            string strTexts = GameRun.OnGame(() => string.Join("\n", GameRun.Controls(GameRun.Field<Control>(clHelp, "m_clMasterTransform")).OfType<TextBox>().Select(t => t.Text)));
            // The water spell's help text is found by the IDS_SPELL_ id built from the enum's
            // number.
            Assert.Contains(Text("IDS_SPELL_" + (int)SpellTypes.SPELL_WATER), strTexts);

            // Escape closes only the topmost panel: first the help, which returns to the spell
            // screen, then the spell screen itself.
            GameRun.Key(Keys.Escape);
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() == clScreen, "the help to close");
            GameRun.Key(Keys.Escape);
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() is OverlayWorkMode, "the spells to close");
        }

        [Fact]
        public void J35_SowingAsksForTheSeed_TheSpellButtonShowsIt()
        {
            OverlayWorkMode clGarden = GameRun.ToGarden();
            // No setup here: the seed is picked from whatever the seed screen lists for the
            // current player.
            Choose(clGarden, SpellTypes.SPELL_SEED, (ResourceTypes)101);

            Assert.Equal((ResourceTypes)101, GameRun.OnGame(() => CUser.Instance.SelectedSeed));
            // With a seed chosen, the client holds it as the selected seed and the garden shows
            // its plant image.
            Assert.True(GameRun.OnGame(() => GameRun.Field<Image>(clGarden, "m_clImgPlant").Visible));
        }

        [Fact]
        public void J36_ATapSowsOneTile()
        {
            OverlayWorkMode clGarden = GardenWith(Empty);
            Choose(clGarden, SpellTypes.SPELL_SEED, (ResourceTypes)101);
            // One tap sows one tile. The server's tile becomes type 101, and both the server's and
            // the client's stock drop from 10 to 9.
            TapTile(4, 4);

            GameRun.WaitFor(() => Tile<PlantTile>(4, 4) != null, "the sown tile");
            Assert.Equal(101, Srv.TileAt(4, 4).Type);
            Assert.Equal(9, Srv.Res(101));
            Assert.Equal(9, GameRun.OnGame(() => CUser.Instance[(ResourceTypes)101]));
        }

        [Fact]
        public void J36b_DraggingSowsEveryTileOnTheWay()
        {
            OverlayWorkMode clGarden = GardenWith(Empty);
            Choose(clGarden, SpellTypes.SPELL_SEED, (ResourceTypes)101);
            // The drag crosses (3, 4), (4, 4) and (5, 4); each takes one seed, leaving 10 - 3 = 7.
            DragOver(new Point(3, 4), new Point(4, 4), new Point(5, 4));

            GameRun.WaitFor(() => Tile<PlantTile>(3, 4) != null && Tile<PlantTile>(4, 4) != null && Tile<PlantTile>(5, 4) != null, "three sown tiles");
            Assert.Equal(3, Srv.Garden.Count(t => t.Type == 101));
            Assert.Equal(7, Srv.Res(101));
        }

        [Fact]
        public void J36c_SowAllSowsAsManyEmptyTilesAsThereAreSeeds()
        {
            // Only 4 seeds, plus a helper package for a day so sow-all is offered; the seeds run
            // out long before the empty tiles do.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); p.Resources[101] = 4; p.Accounts[(int)PremiumAccountTypes.HELPER_PACKAGE] = DateTime.UtcNow.AddDays(1); });
            Choose(clGarden, SpellTypes.SPELL_SEED_ALL, (ResourceTypes)101);
            TapTile(4, 4);

            // All 81 client tiles are counted, 9 by 9 through i % 9 and i / 9; exactly 4 plants
            // must stand, one for each seed.
            GameRun.WaitFor(() => Enumerable.Range(0, 81).Count(i => VellaVo.Garden.Instance.GetTileContainer(i % 9, i / 9).GardenTile is PlantTile) == 4, "four sown tiles");
            Assert.Equal(4, Srv.Garden.Count(t => t.Type == 101));
            Assert.Equal(0, Srv.Res(101));
        }

        [Fact]
        public void J37_WateringATileShortensItsGrowth()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); });
            Choose(clGarden, SpellTypes.SPELL_WATER);
            TapTile(4, 4);

            // The client marks the plant watered, and the server's tile is flagged watered as
            // well.
            GameRun.WaitFor(() => Tile<PlantTile>(4, 4).IsWatered(), "the watered plant");
            Assert.True(Srv.TileAt(4, 4).Watered);
            Assert.InRange(GameRun.OnGame(() => Tile<PlantTile>(4, 4).m_iGrowthUntil), 1, 600 * 800);
        }

        [Fact]
        public void J37b_WaterAllWatersEveryPlantForMana()
        {
            // Two plants 600 s from ripe, and the helper package that water-all needs.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 3, 4, 600); Sow(p, 5, 4, 600); p.Accounts[(int)PremiumAccountTypes.HELPER_PACKAGE] = DateTime.UtcNow.AddDays(1); });
            Choose(clGarden, SpellTypes.SPELL_WATER_ALL);
            TapTile(4, 4);

            GameRun.WaitFor(() => Tile<PlantTile>(3, 4).IsWatered() && Tile<PlantTile>(5, 4).IsWatered(), "two watered plants");
            // Water-all took 10 of the 100 mana for both plants together; the client's LUMERIUM
            // count shows the same 90.
            Assert.Equal(90, Srv.Res(GameServer.Player.MANA));
            Assert.Equal(90, GameRun.OnGame(() => CUser.Instance[ResourceTypes.LUMERIUM]));
        }

        [Fact]
        public void J37c_WithoutTheManaTheServerWantsTheBoxNamesTheCost()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); p.Accounts[(int)PremiumAccountTypes.HELPER_PACKAGE] = DateTime.UtcNow.AddDays(1); });
            Choose(clGarden, SpellTypes.SPELL_WATER_ALL);
            Srv.Resources[GameServer.Player.MANA] = 5;        // spent elsewhere since the world was loaded
            // The client still shows 100 mana and sends the cast, and the server refuses it.
            TapTile(4, 4);

            Assert.Contains(Text("IDS_NOT_ENOUGH_RESOURCES_MSG_BOX_TEXT"), CloseBox());
            Assert.False(Srv.TileAt(4, 4).Watered);
            Assert.False(GameRun.OnGame(() => Tile<PlantTile>(4, 4).IsWatered()));
            // Nothing is booked on either side: the tile stays unwatered and the client's count
            // stays at 100.
            Assert.Equal(100, GameRun.OnGame(() => CUser.Instance[ResourceTypes.LUMERIUM]));
        }

        [Fact]
        public void J38_HarvestingARipePlantFillsTheDepot_TheResultsFloatUp()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, -1); });
            // Harvest is the selected spell without any Choose here, so a plain tap on the ripe
            // plant harvests it.
            Assert.Equal(SpellTypes.SPELL_HARVEST, GameRun.OnGame(() => CUser.Instance.SelectedSpell));
            TapTile(4, 4);

            GameRun.WaitFor(() => Tile<EmptyTile>(4, 4) != null, "the harvested tile");
            Assert.Equal(GameServer.Player.EMPTY, Srv.TileAt(4, 4).Type);
            // The harvest yields 2 plants of 101: 10 + 2 = 12 on both server and client.
            Assert.Equal(12, Srv.Res(101));
            Assert.Equal(12, GameRun.OnGame(() => CUser.Instance[(ResourceTypes)101]));
            // seeds, XP and mana float up from the tile
            GameRun.WaitFor(() => GameRun.Field<AnimHarvestResult[]>(VellaVo.Garden.Instance.GetTileContainer(4, 4), "m_clAnimationHarvesResult").All(a => a != null), "the floating results");
            // The expected text uses the display's own format: depot capacity minus the 12 plants,
            // and 100 minus the used percentage.
            string strStock = GameRun.OnGame(() => string.Format(Translations.GetString("IDS_STOCK_FORMAT"),
                ResourceDisplay.FormatNumber(CUser.Instance.GetDepotCapacity() - 12), 100 - CUser.Instance.GetUsedDepotCapacityPercentage()));
            GameRun.WaitFor(() => GameRun.Field<ResourceDisplay[]>(clGarden, "m_clResourceInfo")[0].TextBox.Text == strStock, "the depot stock " + strStock);
        }

        [Fact]
        public void J38b_HarvestAllHarvestsEveryRipePlant()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 3, 4, -1); Sow(p, 5, 4, -1); Sow(p, 4, 3, 600); p.Accounts[(int)PremiumAccountTypes.HELPER_PACKAGE] = DateTime.UtcNow.AddDays(1); });
            Choose(clGarden, SpellTypes.SPELL_HARVEST_ALL);
            // Once harvest-all is chosen, only the two ripe tiles are highlighted, not the growing
            // one.
            Assert.Equal(2, GameRun.OnGame(() => GardenView.Instance.GetNumHighlightedTiles()));
            TapTile(4, 4);

            GameRun.WaitFor(() => Tile<EmptyTile>(3, 4) != null && Tile<EmptyTile>(5, 4) != null, "the harvested tiles");
            Assert.Equal(1, Srv.Garden.Count(t => t.Type == 101));
            // Two harvests of 2 give 10 + 4 = 14. The cast takes 8 of the 100 mana, and the
            // growing plant stays as the server's only one.
            Assert.Equal(14, Srv.Res(101));
            Assert.Equal(92, Srv.Res(GameServer.Player.MANA));
        }

        [Fact]
        public void J38c_AFullDepotKeepsThePlantAndSaysSo()
        {
            // Stock is set one below the free room: with 10 in stock and, say, 50 free, it becomes
            // 59, leaving 1 free. A harvest brings 2 (J38), so it cannot fit.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, -1); p.Resources[101] = p.FreeDepot() + p.Res(101) - 1; });
            TapTile(4, 4);

            Assert.Contains(Text("IDS_RESOURCE_CAPACITY_LIMIT_REACHED_MSG_BOX_TEXT"), CloseBox());
            // Both the server and the client keep the plant after the refusal.
            Assert.Equal(101, Srv.TileAt(4, 4).Type);
            Assert.NotNull(GameRun.OnGame(() => Tile<PlantTile>(4, 4)));
        }

        [Fact]
        public void J38d_HarvestAllWithNothingRipeCastsNothing()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); p.Accounts[(int)PremiumAccountTypes.HELPER_PACKAGE] = DateTime.UtcNow.AddDays(1); });
            Choose(clGarden, SpellTypes.SPELL_HARVEST_ALL);
            // Nothing is ripe, so no mana is spent, no box opens (the garden stays topmost) and
            // the growing plant stays.
            TapTile(4, 4);

            GameRun.Settle();
            Assert.Equal(100, Srv.Res(GameServer.Player.MANA));
            Assert.Same(clGarden, GameRun.OnGame(() => StateManager.GetTopMostPanel()));
            Assert.NotNull(GameRun.OnGame(() => Tile<PlantTile>(4, 4)));
        }

        [Fact]
        public void J39_RemovingPullsOutAGrowingPlant()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); });
            Choose(clGarden, SpellTypes.SPELL_CANCEL);
            // Cancel pulls out even a plant still growing, and the server's tile returns to EMPTY.
            TapTile(4, 4);

            GameRun.WaitFor(() => Tile<EmptyTile>(4, 4) != null, "the emptied tile");
            Assert.Equal(GameServer.Player.EMPTY, Srv.TileAt(4, 4).Type);
        }

        [Fact]
        public void J40_DungSpeedsUpTheGrowingPlantsForASack()
        {
            // Two dung sacks in stock; one cast on the growing plant should use exactly one.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); p.Resources[(int)ResourceTypes.DUNG_SACK] = 2; });
            Choose(clGarden, SpellTypes.SPELL_DUNG_FIELD);
            TapTile(4, 4);

            // One cast takes one sack, 2 -> 1, and the client's growth time then drops below the
            // half-grown plant's.
            GameRun.WaitFor(() => Srv.Res((int)ResourceTypes.DUNG_SACK) == 1, "the sack used");
            GameRun.WaitFor(() => Tile<PlantTile>(4, 4).m_iGrowthUntil < 600 * 800, "the shorter growth");
        }

        [Fact]
        public void J40b_DungXxlWithoutGrowingPlantsSaysSo()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); p.Resources[(int)ResourceTypes.DUNG_SACK_XXL] = 1; });
            Choose(clGarden, SpellTypes.SPELL_DUNG_FIELD_XXL);
            TapTile(4, 4);

            // With no growing plant the box says so, and the XXL sack count stays at 1.
            Assert.Contains(Text("IDS_SPELL_NOT_POSSIBLE_NO_GROWING_PLANTS_MSG_BOX_TEXT"), CloseBox());
            Assert.Equal(1, Srv.Res((int)ResourceTypes.DUNG_SACK_XXL));
        }

        [Fact]
        public void J41_ZoneSpellsAskToReplaceOrRenewTheZone()
        {
            // 200 mana, enough for the two zone casts below.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); p.Resources[GameServer.Player.MANA] = 200; });
            Choose(clGarden, SpellTypes.SPELL_INCREASE_CROP_0);
            TapTile(4, 4);
            // Even with no zone running, the first cast asks first, with the replace box held by
            // the garden view.
            MessageBox clReplace = GameRun.WaitForPanel<MessageBox>();
            Assert.Same(clReplace, GameRun.Field<MessageBox>(GardenView.Instance, "m_clReplaceZoneMsgBox"));
            GameRun.Tap(GameRun.Field<Button>(clReplace, "m_clBtYes"));
            GameRun.WaitFor(() => VellaVo.Garden.Instance.GardenZone.m_eZoneTypeID == ZoneTypes.TEMPUS_AESTATIS, "the summer zone");
            Assert.Equal((int)ZoneTypes.TEMPUS_AESTATIS, Srv.ZoneType);

            // The cooldown of the first cast on (4, 4) must end before the same tile takes a
            // second cast.
            SpellCooldown(4, 4);
            TapTile(4, 4);
            // The same zone again asks to renew instead, in the garden view's renew box.
            MessageBox clRenew = GameRun.WaitForPanel<MessageBox>();
            Assert.Same(clRenew, GameRun.Field<MessageBox>(GardenView.Instance, "m_clRenewZoneMsgBox"));
            GameRun.Tap(GameRun.Field<Button>(clRenew, "m_clBtYes"));
            GameRun.WaitFor(() => VellaVo.Garden.Instance.GardenZone.m_iLevel == 2, "the renewed zone");
            // Renewing raised the zone to level 2, and the two casts together took 100 of the 200
            // mana.
            Assert.Equal(100, Srv.Res(GameServer.Player.MANA));
        }

        [Fact]
        public void J42_CleaningABlockedTileStarts_ManaFinishesIt()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); p.TileAt(4, 4).Type = (int)ResourceTypes.BLOCKED_TILE_B2; });
            Choose(clGarden, SpellTypes.SPELL_CLEAN_FIELD);
            TapTile(4, 4);
            // The cleaning starts: the client's tile counts down (CleanFieldUntil above 0), and
            // the server keeps an end time.
            GameRun.WaitFor(() => Tile<BlockedTile>(4, 4).CleanFieldUntil > 0, "the cleaning");
            Assert.NotEqual(default, Srv.TileAt(4, 4).CleanUntil);

            // The mana variant finishes the cleaning at once and costs 2 rubies: 20 -> 18 on both
            // sides.
            Choose(clGarden, SpellTypes.SPELL_CLEAN_FIELD_MANA);
            TapTile(4, 4);
            GameRun.WaitFor(() => Tile<EmptyTile>(4, 4) != null, "the cleaned tile");
            Assert.Equal(18, Srv.Res(GameServer.Player.RUBIES));
            Assert.Equal(18, GameRun.OnGame(() => CUser.Instance.Rubies));
        }

        [Fact]
        public void J42b_ATileBeyondTheSpellLevelCannotBeCleaned()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); p.TileAt(4, 4).Type = (int)ResourceTypes.BLOCKED_TILE; });
            Choose(clGarden, SpellTypes.SPELL_CLEAN_FIELD);
            TapTile(4, 4);

            Assert.Contains(Text("IDS_CLEAN_FIELD_NOT_POSSIBLE_MSG_BOX_TEXT"), CloseBox());
            // The server's CleanUntil stays default, so no cleaning was started.
            Assert.Equal(default, Srv.TileAt(4, 4).CleanUntil);
        }

        [Fact]
        public void J43_TheWitheringAuraGoesOnAndOff_TheSealShowsIt()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); });
            Choose(clGarden, SpellTypes.SPELL_AURA);
            TapTile(4, 4);
            // The seal shows once the answer arrives; the server's aura end then lies in the
            // future and the plant can wither.
            GameRun.WaitFor(() => GameRun.Field<Image>(clGarden, "m_clImgHarvestSeal").Visible, "the aura seal");
            Assert.True(Srv.AuraUntil > DateTime.UtcNow);
            Assert.True(GameRun.OnGame(() => Tile<PlantTile>(4, 4).CanWither()));

            // The first cast's cooldown on (4, 4) must end before the delete cast on the same
            // tile.
            SpellCooldown(4, 4);
            Choose(clGarden, SpellTypes.SPELL_AURA_DELETE);
            TapTile(4, 4);
            GameRun.WaitFor(() => !GameRun.Field<Image>(clGarden, "m_clImgHarvestSeal").Visible, "no aura seal");
            Assert.False(Srv.AuraUntil > DateTime.UtcNow);
            Assert.False(GameRun.OnGame(() => Tile<PlantTile>(4, 4).CanWither()));
        }

        [Fact]
        public void J44_AFairyForRubiesRaisesTheFairyCount()
        {
            OverlayWorkMode clGarden = GardenWith(Empty);
            Choose(clGarden, SpellTypes.SPELL_MANA_INCREASE_PRODUCTION);
            TapTile(4, 4);

            // A fairy costs 5 rubies: the header shows 1, and the server lists one fairy with 20
            // -> 15 rubies.
            GameRun.WaitFor(() => GameRun.Field<TextBox>(clGarden, "m_clTbFairyCount").Text == "1", "one fairy in the header");
            Assert.Single(Srv.Fairies);
            Assert.Equal(15, Srv.Res(GameServer.Player.RUBIES));
        }

        [Fact]
        public void J45_RevivingWitheredPlantsCostsRubies()
        {
            // Ripe five hours ago and allowed to wither, so the client loads the plant withered.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, -5 * 3600); p.TileAt(4, 4).CanWither = true; });
            Assert.True(GameRun.OnGame(() => Tile<PlantTile>(4, 4).IsWithered()));
            Choose(clGarden, SpellTypes.SPELL_REVIVE);
            TapTile(4, 4);
            RevivePlantsScreen clRevive = GameRun.WaitForPanel<RevivePlantsScreen>();
            Button clRescue = GameRun.Field<Button>(clRevive, "m_clBtRescuePlants");
            // The rescue button names the cost of 1 ruby, and the tap takes rubies 20 -> 19 on
            // both sides.
            Assert.Contains("( 1 )", GameRun.OnGame(() => ((ImageTextButton)clRescue).Text));
            GameRun.Tap(clRescue);

            // Waits until the revive screen has gone (garden topmost) and the plant is no longer
            // withered.
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() == clGarden && !Tile<PlantTile>(4, 4).IsWithered(), "the revived plant");
            Assert.Equal(19, Srv.Res(GameServer.Player.RUBIES));
            Assert.Equal(19, GameRun.OnGame(() => CUser.Instance.Rubies));
        }

        [Fact]
        public void J46_TheMoveSpellPansZoomsAndExplainsTheTappedTile()
        {
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, 600); });
            Choose(clGarden, SpellTypes.SPELL_MOVE_FIELD);
            // With the move spell, a tap opens the tile's tooltip, captioned with the plant's seed
            // name.
            TapTile(4, 4);
            Assert.True(GameRun.OnGame(() => GameRun.Field<LinearLayout>(clGarden, "m_clLytTooltip").Visible));
            Assert.Equal(Text("IDS_SEED_101"), GameRun.OnGame(() => GameRun.Field<TextBox>(clGarden, "m_clTooltipCaption").Text));

            Rectangle sView = GameRun.OnGame(() => GardenView.Instance.ViewRect);
            // The finger moves 40 left and 30 up, and the view rectangle moves the other way, by
            // +40 and +30.
            GameRun.Touch(TouchLocationState.Pressed, 400, 240);
            GameRun.Touch(TouchLocationState.Moved, 360, 210);
            GameRun.Touch(TouchLocationState.Released, 360, 210);
            Assert.Equal(new Point(sView.X + 40, sView.Y + 30), GameRun.OnGame(() => GardenView.Instance.ViewRect.Location));

            // five notches of the wheel up: the fingers 200 pixels apart move 100 further apart
            GameRun.OnGame(() => AndroidHost.Host.Pinch(MiramagiaGame.Instance.Window, new Vector2(400, 240), 5));
            // An empty pass on the game thread, so the zoom is read in a later pass than the
            // pinch.
            GameRun.OnGame(() => { });
            // 1.5 is 300 / 200 from the comment above, compared to three decimals.
            Assert.Equal(1.5f, GameRun.OnGame(() => GardenView.Instance.Zoom), 3);
            // TileOnScreen applies the new zoom, so the tap still hits (3, 3), whose tooltip names
            // an empty tile.
            TapTile(3, 3);
            Assert.Equal(Text("IDS_TOOLTIP_CAPTION_EMPTY_TILE_1"), GameRun.OnGame(() => GameRun.Field<TextBox>(clGarden, "m_clTooltipCaption").Text));
        }

        [Fact]
        public void J47_TheHeaderIconsShowTheAuraEndAndTheFairyTimes()
        {
            // The aura ends in 2 hours; the two fairies end in 3 and 5 hours.
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); p.AuraUntil = DateTime.UtcNow.AddHours(2); p.Fairies.Add(DateTime.UtcNow.AddHours(3)); p.Fairies.Add(DateTime.UtcNow.AddHours(5)); });
            // Tapping the next-harvest text shows the aura times, which include the aura end's
            // date in local time.
            GameRun.Tap(GameRun.Field<TextBox>(clGarden, "m_clTbNextHarvestTime"));
            Assert.True(GameRun.OnGame(() => GameRun.Field<LinearLayout>(clGarden, "m_clLytRemainingAuraTime").Visible));
            Assert.Contains(GameRun.OnGame(() => DateTime.Now.AddHours(2).ToLongDateString()), GameRun.OnGame(() => GameRun.Field<TextBox>(clGarden, "m_clTbRemainingAuraTime").Text));

            // Tapping the fairy count hides the aura times and shows the fairy times: one line per
            // fairy (two here), and the bonus text formatted with 10.
            GameRun.Tap(GameRun.Field<TextBox>(clGarden, "m_clTbFairyCount"));
            Assert.False(GameRun.OnGame(() => GameRun.Field<LinearLayout>(clGarden, "m_clLytRemainingAuraTime").Visible));
            Assert.True(GameRun.OnGame(() => GameRun.Field<LinearLayout>(clGarden, "m_clLytRemainingFairyTimes").Visible));
            Assert.Equal(2, GameRun.OnGame(() => GameRun.Field<TextBox>(clGarden, "m_clTbRemainingFairyTimes").Text).Split('\n').Length);
            Assert.Equal(string.Format(Text("IDS_FAIRY_GROWTH_BONUS"), 10), GameRun.OnGame(() => GameRun.Field<TextBox>(clGarden, "m_clTbFairyBonus").Text));
        }

        [Fact]
        public void J50_WhileTheAssistantWorksTheFieldSaysNo_AbortEndsTheWork()
        {
            GameRun.ToOverview();
            // The assistant is set working for an hour, then the overview data is fetched, so the
            // client knows about the work before the garden loads.
            Srv.AssistantStart = DateTime.UtcNow;
            Srv.AssistantDuration = 3600;
            GameRun.OnGame(OverviewData.RetrieveFromServer);
            OverlayWorkMode clGarden = GardenWith(p => { Empty(p); Sow(p, 4, 4, -1); });
            // Harvesting the ripe plant is refused while the assistant works. No in the box ends
            // the work (server duration 0), and the plant stays.
            TapTile(4, 4);

            NotPossibleWhileWorkingMsgBox clBox = GameRun.WaitForPanel<NotPossibleWhileWorkingMsgBox>();
            GameRun.Tap(GameRun.Field<Button>(clBox, "m_clBtNo"));
            GameRun.WaitFor(() => Closed(clGarden), "the box to close");
            Assert.Equal(0, Srv.AssistantDuration);
            Assert.Equal(101, Srv.TileAt(4, 4).Type);

            // With the work ended, the same tap now harvests the plant.
            TapTile(4, 4);
            GameRun.WaitFor(() => Tile<EmptyTile>(4, 4) != null, "the harvest after the work");
        }

        [Fact]
        public void J51_QueuedNotificationsShowOneAfterAnother()
        {
            OverlayWorkMode clGarden = GameRun.ToGarden();
            GameRun.OnGame(() =>
            {
                // Both notifications are queued in one pass on the game thread, yet only the first
                // box shows.
                NotificationManager.AddNotification(new TimeoutNotification());
                NotificationManager.AddNotification(new ServerCallFailedNotification());
            });

            Assert.Contains(Text("IDS_NO_CONNECTION_MSG_BOX_TEXT"), CloseBox());
            // Between the two boxes the garden is topmost again, then the second box follows.
            Assert.Same(clGarden, GameRun.OnGame(() => StateManager.GetTopMostPanel()));
            Assert.Contains(Text("IDS_SERVER_CALL_ERROR_MSG_BOX_TEXT"), CloseBox());
            // Once both boxes have been shown, the queue read through NotificationQueue is empty.
            Assert.Empty(NotificationQueue());
        }

        static System.Collections.Generic.Queue<INotification> NotificationQueue()
        {
            // Reads the private static queue by reflection; GetValue takes null because the field
            // is static.
            return (System.Collections.Generic.Queue<INotification>)typeof(NotificationManager).GetField("s_clNotificationsQueue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
    }
}
