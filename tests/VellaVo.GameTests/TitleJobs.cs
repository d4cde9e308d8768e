/*
 * Tests the path from the title screen into the world and the boxes met on the way: the quick
 * start, region and realm selection, the login form, version checks, failed logins, loading the
 * world and logging out. Most tests begin with ToTitle or ToOverview, then change what the server
 * will answer through GameRun.Player or GameRun.Server. They then take one step as a player would
 * and compare the top-most box with a translated string. A server change meant for a single
 * request is set, the request is triggered, and the change is reset as soon as the box is seen, so
 * tests later in name order get the normal answers again.
 */
using System;
using System.Linq;
using Android.Views;
using BF_GUI;
using GameStates;
using Xunit;

namespace VellaVo.GameTests
{
    // The jobs from the title screen into the world.
    public partial class GameJobs
    {
        /// <summary>
        /// Translates on the game thread, so the expected string is in the language the game shows
        /// now, which J04 may have changed.
        /// </summary>
        static string Text(string strId) => GameRun.OnGame(() => Translations.GetString(strId));

        // The box that opens next: its caption.
        static string BoxCaption()
        {
            // WaitForPanel accepts whichever MessageBox comes top, so a wrong box shows up as a
            // failed Assert on the caption rather than as a timeout.
            MessageBox clBox = GameRun.WaitForPanel<MessageBox>();
            return GameRun.OnGame(() => clBox.Caption);
        }

        /// <summary>
        /// The box must already be top-most and opened; callers ensure this through WaitForPanel.
        /// </summary>
        static void Ok(MessageBox clBox) => GameRun.Tap(GameRun.Field<TextButton>(clBox, "m_clBtOk"));

        static OptionsScreen OpenOptions()
        {
            GameRun.ToOverview();
            OverlayOverviewMode clOverview = (OverlayOverviewMode)GameRun.OnGame(() => StateManager.GetDesktopPanel());
            // The options button is slid into the carousel's middle by TapEntry before the tap.
            GameRun.TapEntry(GameRun.Field<SlideSelection>(clOverview, "m_clSlideSelection"), GameRun.Field<Control>(clOverview, "m_clBtOptions"));
            return GameRun.WaitForPanel<OptionsScreen>();
        }

        // A fresh title screen: the player logs in and out again (the server stand-in is set up in between).
        static void FreshTitle(Action fnSetServer)
        {
            GameRun.ToOverview();
            // fnSetServer runs while logged in, so its change is first seen by the title screen
            // that LogOut builds and whose version check LogOut waits for.
            fnSetServer();
            GameRun.LogOut();
        }

        [Fact]
        public void J03_TitleShowsStartGameOnlyWithAStoredLogin_AndTheWorldSelection()
        {
            GameRun.ToTitle();
            // IsType returns the TitleScreen, so a box over the title fails here.
            TitleScreen clTitle = Assert.IsType<TitleScreen>(GameRun.OnGame(() => StateManager.GetTopMostPanel()));
            // A login counts as stored only when both the server address and the remembered
            // password hash are non-empty, and both Start game's Enabled and the info button's
            // presence must follow that.
            bool bStored = GameRun.OnGame(() => GameSettings.GetServerAddress() != "" && GameSettings.GetRememberedPasswordHash() != "");
            Assert.Equal(bStored, GameRun.OnGame(() => GameRun.Field<TextButton>(clTitle, "m_clBtContinue").Enabled));
            Assert.Equal(bStored, GameRun.Field<FastLoginInfoButton>(clTitle, "m_clBtFastLoginInfo") != null);
            Assert.Equal(Text("IDS_WORLD_SELECTION"), GameRun.OnGame(() => GameRun.Field<TextButton>(clTitle, "m_clWorldSelection").Text));
        }

        [Fact]
        public void J04_LanguageChangedInTheOptions_IsStoredAndTheOverviewRetranslated()
        {
            OptionsScreen clOptions = OpenOptions();
            OverlayOverviewMode clOverview = (OverlayOverviewMode)GameRun.OnGame(() => StateManager.GetDesktopPanel());
            GameRun.Tap(GameRun.Field<TextButton>(clOptions, "m_clBtSelectLanguage"));
            SelectLanguageScreen clLanguages = GameRun.WaitForPanel<SelectLanguageScreen>();
            // French is picked unless French is active, in which case Italian is picked, so the
            // new language always differs and the wait cannot pass on the old value.
            Translations.ELanguage eNew = GameRun.OnGame(() => GameSettings.GetLanguage()) == Translations.ELanguage.FRENCH ? Translations.ELanguage.ITALIAN : Translations.ELanguage.FRENCH;

            // Entry is set to the enum's index, the same index then used into m_arBtLanguages.
            GameRun.OnGame(() => GameRun.Field<SlideSelection>(clLanguages, "m_clSrLanguages").Entry = (int)eNew);
            GameRun.Tap(GameRun.Field<LanguageButton[]>(clLanguages, "m_arBtLanguages")[(int)eNew]);

            GameRun.WaitFor(() => GameSettings.GetLanguage() == eNew, "the language stored");
            Assert.Equal(eNew, GameRun.OnGame(() => Translations.ActiveLanguage));
            // the header's logo is the one of the new language
            Assert.Equal(GameRun.OnGame(() => TextureManager.GetMiramagiaSmallLogo(eNew).m_clTextures[0].Name),
                GameRun.OnGame(() => GameRun.Field<BF_Graphic.TileTexture>(GameRun.Field<Image>(clOverview, "m_clImgSmallLogo"), "m_clTexture").m_clTextures[0].Name));
        }

        [Fact]
        public void J05_TitleChecksTheVersion_ANewerVersionOffersTheUpdate()
        {
            FreshTitle(() => GameRun.Player.Version = "2.0");
            // Version is put back as soon as LogOut returns, before the caption is read, so a
            // failing Assert cannot leave it raised for later checks.
            GameRun.Player.Version = "1.0";
            Assert.Equal(Text("IDS_UPDATE_AVAILABLE"), BoxCaption());
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.WaitForPanel<MessageBox>(), "m_clBtNo"));
        }

        [Fact]
        public void J05b_VersionCheckAnsweredWithError181_UpdateNecessary()
        {
            // MinVersion is raised in the same way; here the title must show the update-necessary
            // box rather than the update offer.
            FreshTitle(() => GameRun.Player.MinVersion = "2.0");
            GameRun.Player.MinVersion = "1.0";
            Assert.Equal(Text("IDS_UPDATE_NECESSARY"), BoxCaption());
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.WaitForPanel<MessageBox>(), "m_clBtNo"));
        }

        [Fact]
        public void J05c_VersionCheckUnanswered_NoConnection()
        {
            // The version call is left unanswered only for the check of the new title, then
            // cleared so that later calls get answers.
            FreshTitle(() => GameRun.Server.Unanswered.Add("RealmInterface/get_current_version"));
            GameRun.Server.Unanswered.Clear();
            Assert.Equal(Text("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), BoxCaption());
            Ok(GameRun.WaitForPanel<MessageBox>());
        }

        [Fact]
        public void J06_ServerRegionChosenOnTheTitle_IsStored()
        {
            GameRun.ToTitle();
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.OnGame(() => StateManager.GetDesktopPanel()), "m_clWorldSelection"));
            SelectServerRegionScreen clScreen = GameRun.WaitForPanel<SelectServerRegionScreen>();
            SlideSelection clRegions = GameRun.Field<SlideSelection>(clScreen, "m_clRegions");
            // FR is picked unless FR is stored, in which case IT is picked, so the stored region
            // always changes.
            string strNew = GameRun.OnGame(() => GameSettings.GetServerRegionISO3166()) == "FR" ? "IT" : "FR";
            // Finds the button whose region maps to the chosen ISO 3166 code; First throws when no
            // entry has it.
            ServerRegionButton clButton = GameRun.OnGame(() => Enumerable.Range(0, clRegions.GetEntryCount()).Select(i => (ServerRegionButton)clRegions.GetEntryCtrl(i))
                .First(b => Translations.ToRegionISO3166(b.Region) == strNew));

            GameRun.TapEntry(clRegions, clButton);

            // A region tap both stores the region and opens the realm list, which is why the world
            // selection screen is awaited after the setting.
            GameRun.WaitFor(() => GameSettings.GetServerRegionISO3166() == strNew, "the region stored");
            GameRun.WaitForPanel<WorldSelectionScreen>();
        }

        [Fact]
        public void J07_RealmChosen_AsksForEMailAndPassword()
        {
            GameRun.ToTitle();
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.OnGame(() => StateManager.GetDesktopPanel()), "m_clWorldSelection"));
            SlideSelection clRegions = GameRun.Field<SlideSelection>(GameRun.WaitForPanel<SelectServerRegionScreen>(), "m_clRegions");
            // Taps the region already in the middle, keeping the stored one, as LogIn does.
            GameRun.Tap(GameRun.OnGame(() => clRegions.GetEntryCtrl(clRegions.Entry)));
            WorldSelectionScreen clWorlds = GameRun.WaitForPanel<WorldSelectionScreen>();
            SlideSelection clRealms = GameRun.Field<SlideSelection>(clWorlds, "m_clSrRealms");
            RealmButton clRealm = (RealmButton)GameRun.OnGame(() => clRealms.GetEntryCtrl(clRealms.Entry));
            Assert.Equal("http://s1.realm-de.example", GameRun.OnGame(() => clRealm.ServerAddress));

            GameRun.Tap(clRealm);

            // A realm tap swaps the realm carousel for the login form: the login layout becomes
            // visible and the realm list hidden.
            Assert.True(GameRun.OnGame(() => GameRun.Field<Control>(clWorlds, "m_clLytLogin").Visible));
            Assert.False(GameRun.OnGame(() => clRealms.Visible));
        }

        [Fact]
        public void J08_LoginWithEMailAndPassword_StoresTheQuickStartAndLoadsTheWorld()
        {
            GameRun.ToTitle();
            GameRun.LogIn(GameRun.EMAIL, GameRun.PASSWORD);
            GameRun.WaitForState(States.OVERVIEW_MODE);
            Assert.Equal(GameRun.EMAIL, GameRun.OnGame(() => GameSettings.GetLoginEMailAddress()));
            // The stored hash must equal the server-side player's PasswordHash, not the password
            // typed.
            Assert.Equal(GameRun.Player.PasswordHash, GameRun.OnGame(() => GameSettings.GetRememberedPasswordHash()));
            Assert.Equal("http://s1.realm-de.example", GameRun.OnGame(() => GameSettings.GetServerAddress()));
            Assert.Equal("Local", GameRun.OnGame(() => GameSettings.GetServerName()));
            Assert.True(GameRun.Player.LoggedIn);
        }

        [Fact]
        public void J08b_WrongPassword_ItsBox()
        {
            GameRun.ToTitle();
            GameRun.LogIn(GameRun.EMAIL, "wrong");
            // A wrong password leaves the game on the title under its box.
            Assert.Equal(Text("IDS_WRONG_PASSWORD_MSG_BOX_CAPTION"), BoxCaption());
            Assert.Equal(States.TITLE_SCREEN, StateManager.CurrentState);
        }

        [Fact]
        public void J08c_EmptyEMail_NoSuchUserBox()
        {
            GameRun.ToTitle();
            GameRun.LogIn("", GameRun.PASSWORD);
            // This box is matched by its text, m_strText, not by its caption.
            Assert.Equal(Text("IDS_NO_SUCH_USER_MSG_BOX_TEXT"), GameRun.Field<string>(GameRun.WaitForPanel<MessageBox>(), "m_strText"));
            Assert.Equal(States.TITLE_SCREEN, StateManager.CurrentState);
        }

        [Fact]
        public void J09_QuickStartFromStartGameAndFromTheInfoButton()
        {
            // Logging in and out first leaves a stored login, so Start game is enabled.
            GameRun.ToOverview();
            GameRun.ToTitle();
            TitleScreen clTitle = (TitleScreen)GameRun.OnGame(() => StateManager.GetDesktopPanel());

            GameRun.Tap(GameRun.Field<TextButton>(clTitle, "m_clBtContinue"));
            GameRun.WaitForState(States.OVERVIEW_MODE);
            Assert.True(GameRun.Player.LoggedIn);

            GameRun.ToTitle();
            // The info button beside Start game must lead into the overview by the same quick
            // start.
            GameRun.Tap(GameRun.Field<FastLoginInfoButton>(GameRun.OnGame(() => StateManager.GetDesktopPanel()), "m_clBtFastLoginInfo"));
            GameRun.WaitForState(States.OVERVIEW_MODE);
            Assert.True(GameRun.Player.LoggedIn);
        }

        [Fact]
        public void J09b_QuickStartOfAnOutdatedApp_InvalidVersionBox()
        {
            GameRun.ToOverview();
            GameRun.ToTitle();
            GameRun.Player.MinVersion = "2.0";
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.OnGame(() => StateManager.GetDesktopPanel()), "m_clBtContinue"));
            string strCaption = BoxCaption();
            // MinVersion is reset before the Asserts so a failing check cannot leave later logins
            // refused.
            GameRun.Player.MinVersion = "1.0";
            Assert.Equal(Text("IDS_INVALID_VERSION_MSG_BOX_CAPTION"), strCaption);
            Assert.Equal(States.TITLE_SCREEN, StateManager.CurrentState);
        }

        [Fact]
        public void J11_LoadingTheWorld_FillsUserAndGardenFromTheServer()
        {
            GameRun.ToTitle();
            // Set while on the title so the next world load reads them; type 101 must arrive as
            // CARROT.
            GameRun.Player.Resources[GameServer.Player.GOLD] = 1234;
            GameRun.Player.TileAt(0, 0).Type = 101;
            GameRun.ToOverview();
            Assert.Equal(1234, GameRun.OnGame(() => CUser.Instance.Gold));
            Assert.Equal(Enums.ResourceTypes.CARROT, GameRun.OnGame(() => Garden.Instance.GetTileContainer(0, 0).GardenTile.Type));
            // Empties the tile again so later loads do not carry the plant.
            GameRun.Player.TileAt(0, 0).Type = GameServer.Player.EMPTY;
        }

        [Fact]
        public void J11b_LoadingTheWorldFails_ItsBoxThenTheTitle()
        {
            GameRun.ToTitle();
            // The server answers get_resources with error 7 until Errors is cleared, which happens
            // once the box is seen.
            GameRun.Server.Errors["ResourcesInterface/get_resources"] = 7;
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.OnGame(() => StateManager.GetDesktopPanel()), "m_clBtContinue"));
            MessageBox clBox = GameRun.WaitForPanel<MessageBox>();
            GameRun.Server.Errors.Clear();
            // The box appears while the state is still LOADING_WORLD; only its OK returns to the
            // title.
            Assert.Equal(States.LOADING_WORLD, StateManager.CurrentState);
            Assert.Equal(Text("IDS_LOADING_WORLD_FAILED_MSG_BOX_TEXT"), GameRun.Field<string>(clBox, "m_strText"));

            Ok(clBox);
            GameRun.WaitForState(States.TITLE_SCREEN);
        }

        [Fact]
        public void J52_LogoutUnanswered_NoConnectionBoxOverTheOptions()
        {
            GameRun.Tap(GameRun.Field<TextButton>(OpenOptions(), "m_clBtLogout"));
            MessageBox clAsk = GameRun.WaitForPanel<MessageBox>();
            // Added after the logout question opened and cleared once it has closed, so the
            // request sent on Yes is the one left unanswered.
            GameRun.Server.Unanswered.Add("UserInterface/logout");
            GameRun.Tap(GameRun.Field<TextButton>(clAsk, "m_clBtYes"));
            GameRun.WaitFor(() => GameRun.TopPanel() != clAsk && !clAsk.IsClosing, "the question to close");
            GameRun.Server.Unanswered.Clear();

            Assert.Equal(Text("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), BoxCaption());
            Ok(GameRun.WaitForPanel<MessageBox>());
            GameRun.WaitForPanel<OptionsScreen>();
            // With no answer the player stays logged in: the options screen is top-most again and
            // the state is still OVERVIEW_MODE.
            Assert.Equal(States.OVERVIEW_MODE, StateManager.CurrentState);
        }

        [Fact]
        public void J52b_ServerErrorOnTheFirstOverview_ErrorBoxThenTheTitle()
        {
            GameRun.ToTitle();
            // get_holiday_left fails with 99 during the first overview, after the world has
            // loaded.
            GameRun.Server.Errors["UserInterface/get_holiday_left"] = 99;
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.OnGame(() => StateManager.GetDesktopPanel()), "m_clBtContinue"));
            GameRun.WaitForState(States.OVERVIEW_MODE);
            MessageBox clBox = GameRun.WaitForPanel<MessageBox>();
            GameRun.Server.Errors.Clear();
            // The box text must end with the translated error word and the code in parentheses,
            // such as "(<IDS_ERROR text>: 99)".
            Assert.EndsWith("(" + Text("IDS_ERROR") + ": 99)", GameRun.Field<string>(clBox, "m_strText"));

            Ok(clBox);
            // OK on this box leads back to the title, unlike the no-connection box in J52, which
            // leaves the player in the overview.
            GameRun.WaitForState(States.TITLE_SCREEN);
        }
    }
}
