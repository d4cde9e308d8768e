/*
 * Overview jobs played through the village overview's carousel as a player would, checking each
 * screen's texts against the test server's player P and the server's numbers against the client.
 * Open centres a carousel button and waits for the screen it opens. CloseScreen and Answer wait
 * through Gone until the panel has left, so the next tap reaches the right panel. Str and Text,
 * Ids and N0 build the texts to compare in the client's language and culture. The player lives on
 * the server and carries over from test to test, so tests set what they rely on, call Relogin when
 * the client must reload it, and some restore values at the end.
 */
using System;
using System.Linq;
using BF_GUI;
using BF_Graphic;
using GameStates;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace VellaVo.GameTests
{
    // The jobs of the village overview, played from the overview as a player does.
    public partial class GameJobs
    {
        /// <summary>
        /// Same player object as Srv in the garden jobs.
        /// </summary>
        static GameServer.Player P => GameRun.Player;

        /// <summary>
        /// The topmost panel as T, or null when it is of another type; it does not wait.
        /// </summary>
        static T Top<T>() where T : class => GameRun.OnGame(() => StateManager.GetTopMostPanel() as T);

        static T WaitTop<T>() where T : Panel => GameRun.WaitForPanel<T>();

        // what the control shows; Str on the game thread, Text from the test
        static string Str(object clScreen, string strField) => GameRun.Field<Control>(clScreen, strField) switch
        {
            TextBox clTb => clTb.Text,
            TextButton clBt => clBt.Text,
            ImageTextButton clBt => clBt.Text,
            _ => null
        };

        static string Text(object clScreen, string strField) => GameRun.OnGame(() => Str(clScreen, strField));

        /// <summary>
        /// Formats a translated string with the arguments on the game thread, in the client's
        /// current language, e.g. Ids("IDS_YOUR_SCRATCH_CARD_COUNT", 2).
        /// </summary>
        static string Ids(string strId, params object[] arArgs) => GameRun.OnGame(() => string.Format(Translations.GetString(strId), arArgs));

        /// <summary>
        /// The number with group separators in the game thread's culture, the way the screens show
        /// it, e.g. 1234 as "1,234" in English.
        /// </summary>
        static string N0(int iValue) => GameRun.OnGame(() => iValue.ToString("n0"));

        static void TapField(object clScreen, string strField) => GameRun.Tap(GameRun.Field<Control>(clScreen, strField));

        // centres the carousel button and taps it
        static T Open<T>(string strButton) where T : Panel
        {
            OverlayOverviewMode clOverview = Top<OverlayOverviewMode>();
            // Open works only from the overview; any other topmost panel fails here.
            Assert.NotNull(clOverview);
            SlideSelection clSlide = GameRun.Field<SlideSelection>(clOverview, "m_clSlideSelection");
            Control clButton = GameRun.Field<Control>(clOverview, strButton);
            // Sets the carousel's entry to the button's index, which centres it before the tap;
            // First throws if the button is not in the carousel.
            GameRun.OnGame(() => clSlide.Entry = Enumerable.Range(0, clSlide.GetEntryCount()).First(i => clSlide.GetEntryCtrl(i) == clButton));
            // Lets the carousel come to rest, so the tap lands on the centred button.
            GameRun.Settle();
            GameRun.Tap(clButton);
            return WaitTop<T>();
        }

        // closed: its close animation (game time, slower than real time on a busy machine) has ended and it left its parent;
        // until then it is still the modal panel that takes the touches
        static bool Gone(ControlPanel clPanel) => clPanel.Parent == null || !GameRun.Field<System.Collections.Generic.List<ControlPanel>>(clPanel.Parent, "m_lSubPanels").Contains(clPanel);

        static void CloseScreen(object clScreen)
        {
            TapField(clScreen, "m_clBtClose");
            // Waits until the screen has left its parent, then settles, so the next tap reaches
            // the panel below.
            GameRun.WaitFor(() => Gone((ControlPanel)clScreen), "the screen closed");
            GameRun.Settle();
        }

        // (not named Ok: TitleJobs' Ok(MessageBox), which only taps, would be chosen for a call without the button)
        static void Answer(MessageBox clBox, string strButton = "m_clBtOk")
        {
            // The button defaults to OK; tests pass m_clBtYes or m_clBtNo for question boxes.
            TapField(clBox, strButton);
            GameRun.WaitFor(() => Gone(clBox), "the box closed");
            GameRun.Settle();
        }

        // the number a text shows, whatever the culture's group separator
        static int Digits(string strText) => int.Parse(new string(strText.Where(char.IsDigit).ToArray()));

        // the footer shows the server's resources
        static void FooterShowsServer()
        {
            OverlayOverviewMode clOverview = Top<OverlayOverviewMode>();
            // Retried until the footer's gold, rubies and mana fields match the server's resources
            // 1, 2 and 3. Digits keeps only the digit characters, so "1,234" and "1.234" both give
            // 1234; a sign is dropped, and a text with no digit makes int.Parse throw.
            GameRun.WaitFor(() => Digits(Str(clOverview, "m_clTbGold")) == P.Res(1) && Digits(Str(clOverview, "m_clTbRubies")) == P.Res(2)
                && Digits(Str(clOverview, "m_clTbMana")) == P.Res(3), "the footer showing the server's resources");
        }

        // Options -> Logout -> Yes, then "Start game" on the title: the program's own way to log in again
        static void Relogin()
        {
            // Logging out starts from the overview, which Settle lets come to rest first.
            GameRun.ToOverview();
            GameRun.Settle();
            GameRun.LogOut();
            // Continue on the title logs in again, so the client reloads the player the server
            // holds.
            TapField(WaitTop<TitleScreen>(), "m_clBtContinue");
            GameRun.WaitForState(States.OVERVIEW_MODE);
            GameRun.Settled();
        }

        static void AtLevel(int iLevel)
        {
            GameRun.ToOverview();
            // Raises the level only when the client's is below iLevel, never lowering it: XP is
            // set to the level's threshold, and a relogin loads it.
            if (GameRun.OnGame(() => CUser.Instance.Level) < iLevel)
            {
                P.Resources[GameServer.Player.XP] = GameServer.Player.Threshold(iLevel);
                Relogin();
                // Back to the overview, as the login can open boxes or screens over it (J16, J17).
                GameRun.ToOverview();
            }
        }

        [Fact]
        public void J13_OverviewShowsProfileAndResources_TheInfoBoxDescribesTheCentredButton_LotteryLevelGate()
        {
            GameRun.ToOverview();
            OverlayOverviewMode clOverview = Top<OverlayOverviewMode>();
            // Name and level come from the server's player, and FooterShowsServer checks the
            // resource footer.
            Assert.Equal(P.Name, Text(clOverview, "m_clTbProfileName"));
            Assert.Equal(P.Level.ToString(), Text(clOverview, "m_clTbLevel"));
            FooterShowsServer();

            // the lottery needs level 50: the info box says so, and tapping it gives the access-denied box
            SlideSelection clSlide = GameRun.Field<SlideSelection>(clOverview, "m_clSlideSelection");
            // Entry 4 of the carousel is the lottery, as the title checked below confirms.
            GameRun.OnGame(() => clSlide.Entry = 4);
            OverviewInfoButton clInfo = GameRun.Field<OverviewInfoButton>(clOverview, "m_clBtOverviewInfo");
            // Below level 50, the info box's description is the level requirement, formatted with
            // 50.
            GameRun.WaitFor(() => GameRun.Field<TextBox>(clInfo, "m_clTbDescription").Text == string.Format(Translations.GetString("IDS_LEVEL_X_REQUIRED"), 50), "the level requirement");
            Assert.Equal(Ids("IDS_OVERVIEW_BUTTON_TITLE_LOTTERY"), Text(clInfo, "m_clTbTitle"));
            GameRun.Tap(clInfo);
            MessageBox clDenied = WaitTop<MessageBox>();
            // The denied box's text is picked from all its text boxes by its exact translation.
            Assert.Equal(Ids("IDS_LOTTERY_NOT_AVAILABLE"), GameRun.OnGame(() => GameRun.Controls(clDenied.MasterTransform).OfType<TextBox>().Select(t => t.Text).First(t => t == Translations.GetString("IDS_LOTTERY_NOT_AVAILABLE"))));
            Answer(clDenied);
        }

        [Fact]
        public void J14_HolidayBoxAfterLogin_LogoutLeavesToTheTitle_FinishEndsTheHoliday()
        {
            GameRun.ToOverview();
            // A holiday running for two more days, so the relogin shows the holiday box.
            P.HolidayUntil = DateTime.UtcNow.AddDays(2);
            Relogin();
            // No leaves the holiday running and logs out to the title; the server marks the player
            // logged out.
            TapField(WaitTop<HolidayActiveMsgBox>(), "m_clBtNo");
            GameRun.WaitForState(States.TITLE_SCREEN);
            Assert.False(P.LoggedIn);
            Assert.True(P.HolidayUntil > DateTime.UtcNow);

            TapField(WaitTop<TitleScreen>(), "m_clBtContinue");
            GameRun.WaitForState(States.OVERVIEW_MODE);
            // Yes ends the holiday: the welcome screen follows, and the server's HolidayUntil
            // returns to default.
            TapField(WaitTop<HolidayActiveMsgBox>(), "m_clBtYes");
            WaitTop<WelcomeScreen>();
            Assert.Equal(default, P.HolidayUntil);
            GameRun.ToOverview();
        }

        [Fact]
        public void J16_FirstMobileLoginShowsTheRubiesGift_ThenTheWelcomeScreen()
        {
            GameRun.ToOverview();
            // Marking the player as never logged in makes the relogin a first mobile login, worth
            // 5 rubies.
            P.EverLoggedIn = false;
            int iRubies = P.Res(GameServer.Player.RUBIES);
            Relogin();
            FirstLoginBonusScreen clBonus = WaitTop<FirstLoginBonusScreen>();
            Assert.Equal(iRubies + 5, P.Res(GameServer.Player.RUBIES));
            // The bonus text names the 5 rubies formatted through N0.
            Assert.Contains(Ids("IDS_FIRST_LOGIN_BONUS_TEXT", N0(5)), GameRun.OnGame(() => GameRun.Controls(clBonus.MasterTransform).OfType<TextBox>().Select(t => t.Text).ToList()));
            Answer(clBonus);
            WaitTop<WelcomeScreen>();
            // After the bonus box, the client no longer counts the login as the first.
            Assert.False(GameRun.OnGame(() => CUser.Instance.IsFirstMobileLogin()));
            GameRun.ToOverview();
            FooterShowsServer();
        }

        [Fact]
        public void J17_LoginOnTheNextDayShowsTheWelcomeScreenWithTheDaysBonus_OncePerSession()
        {
            GameRun.ToOverview();
            // The last login was yesterday, so the relogin is a new day. LoginCount rises by one,
            // and the gold bonus is 50 times that day's count, e.g. day 3 gives 150.
            P.LastLoginDay = DateTime.UtcNow.Date.AddDays(-1);
            int iGold = P.Res(GameServer.Player.GOLD), iDay = P.LoginCount + 1;
            Relogin();
            WelcomeScreen clWelcome = WaitTop<WelcomeScreen>();
            Assert.Equal(iDay, P.LoginCount);
            Assert.Equal(iGold + 50 * iDay, P.Res(GameServer.Player.GOLD));
            // The welcome screen shows the amount in brackets with group separators, e.g. "(150)".
            string strAmount = "(" + N0(50 * iDay) + ")";
            Assert.Contains(GameRun.OnGame(() => GameRun.Controls(clWelcome.MasterTransform).OfType<TextBox>().Select(t => t.Text).ToList()), t => t.Contains(strAmount));
            CloseScreen(clWelcome);
            // Closing the welcome screen clears the client's flag, so it shows once per session.
            Assert.False(GameRun.OnGame(() => CUser.Instance.DisplayWelcomeScreen));
            FooterShowsServer();
        }

        [Fact]
        public void J18_WaterTheVillageTree_ThenThePowerUpForRubies_TheTextsAndTheInfoBoxFollow()
        {
            // Not yet watered in this phase and no power-up, so the water button starts enabled.
            P.WateredInPhase = false;
            P.PowerUpUntil = default;
            GameRun.ToOverview();
            VillageTreeScreen clTree = Open<VillageTreeScreen>("m_clBtOpenTree");
            Assert.True(GameRun.OnGame(() => GameRun.Field<Button>(clTree, "m_clBtWaterTree").Enabled));
            int iWaterings = P.Waterings;
            TapField(clTree, "m_clBtWaterTree");
            GameRun.WaitFor(() => !GameRun.Field<Button>(clTree, "m_clBtWaterTree").Enabled, "the water button disabled");
            Assert.True(P.WateredInPhase);
            Assert.Equal(iWaterings + 1, P.Waterings);
            // The tree's bottom info names the player who watered.
            Assert.Contains(P.Name, Text(clTree, "m_clTbInfoBottom"));

            int iRubies = P.Res(GameServer.Player.RUBIES);
            // The power-up costs 10 rubies and its remaining time starts with 23:59: just after it
            // is bought.
            TapField(clTree, "m_clBtUseRubies");
            GameRun.WaitFor(() => P.PowerUpUntil > DateTime.UtcNow, "the power-up");
            Assert.Equal(iRubies - 10, P.Res(GameServer.Player.RUBIES));
            GameRun.WaitFor(() => GameRun.Field<TextBox>(clTree, "m_clTbWaterPowerUpRemaining").Text.StartsWith("23:59:"), "the power-up's remaining time");
            CloseScreen(clTree);
            FooterShowsServer();
            OverviewInfoButton clInfo = GameRun.Field<OverviewInfoButton>(Top<OverlayOverviewMode>(), "m_clBtOverviewInfo");
            // Once watered, the overview's info box no longer offers watering the tree.
            Assert.NotEqual(Ids("IDS_WATER_TREE_POSSIBLE"), Text(clInfo, "m_clTbDescription"));
        }

        [Fact]
        public void J19_AssistantWork_ChooseHoursAndAccept_TheTimerRuns_AbortStopsIt()
        {
            // No work running, so the work screen opens to choose the hours.
            P.AssistantDuration = 0;
            GameRun.ToOverview();
            AssistantWorkScreen clWork = Open<AssistantWorkScreen>("m_clBtOpenAssistantWork");
            ValueControl clHours = GameRun.Field<ValueControl>(clWork, "m_clVcWorkDuration");
            // After one tap on the increment, the hours show 2.
            GameRun.Tap(GameRun.Field<Button>(clHours, "m_clBtInc"));
            // The pay is 10 + 5 per level each hour: at level 4 that is 30 an hour, 60 for two
            // hours, shown with the gold item's name.
            int iGoldPerHour = 10 + 5 * P.Level;
            Assert.Equal(2, GameRun.OnGame(() => clHours.Value));
            Assert.Equal(Ids("{0} {1}", N0(2 * iGoldPerHour), GameRun.OnGame(() => Translations.GetString("IDS_ITEM_1"))), Text(clWork, "m_clTbSalaryValue"));
            TapField(clWork, "m_clBtStartWork");
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() is OverlayOverviewMode, "the screen closed");
            // Two hours are 7200 seconds on the server, so the info box counts down from 02:00:00
            // and soon shows 01:59:.
            Assert.Equal(7200, P.AssistantDuration);
            OverviewInfoButton clInfo = GameRun.Field<OverviewInfoButton>(Top<OverlayOverviewMode>(), "m_clBtOverviewInfo");
            GameRun.WaitFor(() => GameRun.Field<TextBox>(clInfo, "m_clTbDescription").Text.Contains("01:59:"), "the remaining time in the info box");

            clWork = Open<AssistantWorkScreen>("m_clBtOpenAssistantWork");
            Assert.Contains("01:59:", Text(clWork, "m_clTbRemainingWorkDuration"));
            // Right after the start, finishing is disabled (unlike J19b's 90 minutes in), and the
            // work can only be aborted.
            Assert.False(GameRun.OnGame(() => GameRun.Field<Button>(clWork, "m_clBtFinishWork").Enabled));
            TapField(clWork, "m_clBtAbortWork");
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() is OverlayOverviewMode, "the screen closed");
            // Abort sets the server's duration back to 0.
            Assert.Equal(0, P.AssistantDuration);
        }

        [Fact]
        public void J19b_AssistantWork_FinishEarlyForRubiesPaysTheHoursWorked_DoneWorkPaysOnOpening()
        {
            GameRun.ToOverview();
            // Four hours of work begun 90 minutes ago. Finishing early pays the one full hour
            // worked and costs 2 rubies.
            P.AssistantStart = DateTime.UtcNow.AddMinutes(-90);
            P.AssistantDuration = 4 * 3600;
            P.AssistantPaidHours = 0;
            int iGold = P.Res(GameServer.Player.GOLD), iRubies = P.Res(GameServer.Player.RUBIES), iGoldPerHour = 10 + 5 * P.Level;
            AssistantWorkScreen clWork = Open<AssistantWorkScreen>("m_clBtOpenAssistantWork");
            TapField(clWork, "m_clBtFinishWork");
            GameRun.WaitFor(() => P.AssistantDuration == 0, "the work finished");
            Assert.Equal(iGold + iGoldPerHour, P.Res(GameServer.Player.GOLD));
            Assert.Equal(iRubies - 2, P.Res(GameServer.Player.RUBIES));
            GameRun.ToOverview();
            FooterShowsServer();

            // Two hours of work begun three hours ago are already done, so the button opens the
            // pay box instead of the work screen.
            P.AssistantStart = DateTime.UtcNow.AddHours(-3);
            P.AssistantPaidHours = 0;
            P.AssistantDuration = 2 * 3600;
            MessageBox clGold = Open<MessageBox>("m_clBtOpenAssistantWork");
            // The box names 2 hours' pay. The server's gold is iGold plus 1 hour from the first
            // part and 2 from this one, 3 hours in all.
            Assert.Contains(N0(2 * iGoldPerHour), GameRun.OnGame(() => string.Join("|", GameRun.Controls(clGold.MasterTransform).OfType<TextBox>().Select(t => t.Text))));
            Assert.Equal(iGold + 3 * iGoldPerHour, P.Res(GameServer.Player.GOLD));
            Answer(clGold);
            // After the pay box, the work screen follows and is closed.
            CloseScreen(WaitTop<AssistantWorkScreen>());
            FooterShowsServer();
        }

        static void Spin(WheelOfFortuneScreen clWheel)
        {
            // One spin: tap spin, wait for the show-result button, tap it, then wait until spin is
            // offered again.
            TapField(clWheel, "m_clBtSpinWheel");
            GameRun.WaitFor(() => GameRun.Field<Button>(clWheel, "m_clBtShowResult").Visible, "the show-result button");
            TapField(clWheel, "m_clBtShowResult");
            GameRun.WaitFor(() => GameRun.Field<Button>(clWheel, "m_clBtSpinWheel").Visible, "the wheel stopped");
        }

        [Fact]
        public void J20_WheelOfFortune_FirstSpinFree_SecondPaid_PrizeShownAndBooked()
        {
            // No attempts or spins yet, so the first spin is free; at least 10 rubies are kept for
            // the paid one.
            P.Wheel.Attempts = P.Wheel.Spins = 0;
            P.Resources[GameServer.Player.RUBIES] = Math.Max(P.Res(GameServer.Player.RUBIES), 10);
            GameRun.ToOverview();
            WheelOfFortuneScreen clWheel = Open<WheelOfFortuneScreen>("m_clBtOpenWheelOfFortune");
            string strSpin = GameRun.OnGame(() => Translations.GetString("IDS_SPIN"));
            // The button names the cost: ( 0 ) for the free spin and ( 5 ) after it.
            Assert.Equal("( 0 ) " + strSpin + "!", Text(clWheel, "m_clBtSpinWheel"));
            int iGold = P.Res(GameServer.Player.GOLD), iRubies = P.Res(GameServer.Player.RUBIES), iMana = P.Res(GameServer.Player.MANA);
            Spin(clWheel);
            // The first spin's prize is 100 gold on the server, and the prize text is filled.
            Assert.Equal(iGold + 100, P.Res(GameServer.Player.GOLD));
            Assert.False(string.IsNullOrEmpty(Text(clWheel, "m_clTbPrize")));
            // the prize is in the screen's layout, also with no weekly win on offer
            Control clPrize = GameRun.Field<Control>(clWheel, "m_clLblPrize");
            Assert.True(GameRun.OnGame(() => clPrize.Visible && GameRun.Controls(clWheel.MasterTransform).Contains(clPrize)));
            Assert.Equal("( 5 ) " + strSpin + "!", Text(clWheel, "m_clBtSpinWheel"));

            Spin(clWheel);
            // The second spin costs 5 rubies and wins 50 mana, and the attempts count both spins.
            Assert.Equal(iRubies - 5, P.Res(GameServer.Player.RUBIES));
            Assert.Equal(iMana + 50, P.Res(GameServer.Player.MANA));
            Assert.Equal(2, P.Wheel.Attempts);

            // not enough rubies for the next spin: the button is disabled
            P.Resources[GameServer.Player.RUBIES] = 2;
            CloseScreen(clWheel);
            // Reopened with 2 rubies on the server, below the 5 a spin costs, so the spin button
            // is disabled.
            clWheel = Open<WheelOfFortuneScreen>("m_clBtOpenWheelOfFortune");
            Assert.False(GameRun.OnGame(() => GameRun.Field<Button>(clWheel, "m_clBtSpinWheel").Enabled));
            CloseScreen(clWheel);
            FooterShowsServer();
        }

        [Fact]
        public void J21_FortuneTeller_AskAndSkip_TheRewardIsShownAndBooked()
        {
            // The fortune teller needs level 25.
            AtLevel(25);
            P.Teller.Attempts = P.Teller.Spins = 0;
            int iGold = P.Res(GameServer.Player.GOLD);
            FortuneTellerScreen clTeller = Open<FortuneTellerScreen>("m_clBtFortuneTeller");
            TapField(clTeller, "m_clBtAskTeller");
            GameRun.WaitFor(() => GameRun.Field<Button>(clTeller, "m_clBtSkip").Visible, "the skip button");
            // Skip jumps to the result, and the first reward is 150 gold.
            TapField(clTeller, "m_clBtSkip");
            string strReward = Ids("IDS_FORTUNE_TELLER_REWARD_1", N0(150));
            GameRun.WaitFor(() => Str(clTeller, "m_clTbPrize") == strReward, "the reward text");
            Assert.Equal(iGold + 150, P.Res(GameServer.Player.GOLD));
            Assert.Equal(1, P.Teller.Attempts);
            CloseScreen(clTeller);
        }

        [Fact]
        public void J21b_FortuneTeller_DepotFull_ShowsTheCapacityBox()
        {
            AtLevel(25);
            P.Teller.Attempts = 0;
            P.Teller.Spins = 2;                 // the next reward: plants
            // Stock 101 is raised by all the free depot room, so the plant reward cannot fit.
            P.Resources[101] += P.FreeDepot();
            FortuneTellerScreen clTeller = Open<FortuneTellerScreen>("m_clBtFortuneTeller");
            TapField(clTeller, "m_clBtAskTeller");
            MessageBox clFull = WaitTop<MessageBox>();
            Assert.Contains(Ids("IDS_RESOURCE_CAPACITY_LIMIT_REACHED_WIN_MSG_BOX_TEXT"), GameRun.OnGame(() => GameRun.Controls(clFull.MasterTransform).OfType<TextBox>().Select(t => t.Text).ToList()));
            // The refused question is not counted as an attempt.
            Assert.Equal(0, P.Teller.Attempts);
            Answer(clFull);
            // Stock 101 is reset to 20 for the later tests.
            P.Resources[101] = 20;
            CloseScreen(clTeller);
        }

        [Fact]
        public void J22_Lottery_RubTheCardToRevealThePrize_NextCard_Reveal()
        {
            AtLevel(50);
            // One free and one paid card make a count of 2.
            P.FreeCards = 1;
            P.PaidCards = 1;
            LotteryScreen clLottery = Open<LotteryScreen>("m_clBtLottery");
            Assert.Equal(Ids("IDS_YOUR_SCRATCH_CARD_COUNT", 2), Text(clLottery, "m_clTbScratchCardCount"));
            int iScratched = P.Scratched;

            // a finger rubbing over the card
            Rectangle sCard = GameRun.OnGame(() => GameRun.Field<Rectangle>(clLottery, "m_sScratchRect"));
            // Rubs row by row, 8 pixels apart starting 2 inside the top, until the server counts a
            // scratched card. Each row is one game-thread pass of Moved touches 8 pixels apart,
            // sent straight to the screen's UpdateInput.
            for (int y = sCard.Top + 2; y < sCard.Bottom && P.Scratched == iScratched; y += 8)
            {
                GameRun.OnGame(() =>
                {
                    Control clHit = null;
                    for (int x = sCard.Left + 2; x < sCard.Right; x += 8)
                        clLottery.UpdateInput(new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Moved, new Vector2(x, y)) }), ref clHit);
                });
            }
            // Once the prize shows, the server's Scratched is up by one and the count shows 1.
            GameRun.WaitFor(() => GameRun.Field<Control>(clLottery, "m_clLytScratchCardPrize").Visible, "the prize");
            Assert.Equal(iScratched + 1, P.Scratched);
            Assert.Equal(Ids("IDS_YOUR_SCRATCH_CARD_COUNT", 1), Text(clLottery, "m_clTbScratchCardCount"));
            Assert.False(string.IsNullOrEmpty(Text(clLottery, "m_clTbPrizeInfo")));

            // The next card is revealed with the button instead of rubbing, and the count reaches
            // 0.
            TapField(clLottery, "m_clBtNextScratchCard");
            GameRun.WaitFor(() => GameRun.Field<Button>(clLottery, "m_clBtReveal").Visible && !GameRun.Field<Control>(clLottery, "m_clLytScratchCardPrize").Visible, "a new card");
            TapField(clLottery, "m_clBtReveal");
            GameRun.WaitFor(() => GameRun.Field<Control>(clLottery, "m_clLytScratchCardPrize").Visible, "the revealed prize");
            Assert.Equal(iScratched + 2, P.Scratched);
            Assert.Equal(Ids("IDS_YOUR_SCRATCH_CARD_COUNT", 0), Text(clLottery, "m_clTbScratchCardCount"));
            CloseScreen(clLottery);
        }

        [Fact]
        public void J23_BuyScratchCardsWithRubies_TheCountGrows_TooFewRubiesOnTheServerGivesTheBox()
        {
            AtLevel(50);
            // 40 rubies, loaded into the client by the relogin.
            P.Resources[GameServer.Player.RUBIES] = 40;
            Relogin();
            GameRun.ToOverview();
            int iCards = P.FreeCards + P.PaidCards;
            LotteryScreen clLottery = Open<LotteryScreen>("m_clBtLottery");
            TapField(clLottery, "m_clBtBuyScratchCards");
            BuyScratchCardsScreen clBuy = WaitTop<BuyScratchCardsScreen>();
            // the centred packet: 3 cards for 12 rubies
            ScratchCardButton[] arPackets = GameRun.Field<ScratchCardButton[]>(clBuy, "m_arScratchCardButtons");
            // Packet index 1 costs 12 rubies: 40 -> 28, and the count grows by 3.
            GameRun.Tap(GameRun.OnGame(() => arPackets[1].BtTradeIn));
            GameRun.WaitFor(() => Gone(clBuy), "the buy screen closed");
            Assert.Equal(28, P.Res(GameServer.Player.RUBIES));
            Assert.Equal(Ids("IDS_YOUR_SCRATCH_CARD_COUNT", iCards + 3), Text(clLottery, "m_clTbScratchCardCount"));

            TapField(clLottery, "m_clBtBuyScratchCards");
            clBuy = WaitTop<BuyScratchCardsScreen>();
            // The server's rubies drop to 3 after the buy screen has opened, so the client still
            // offers the packet and the server refuses it.
            P.Resources[GameServer.Player.RUBIES] = 3;
            arPackets = GameRun.Field<ScratchCardButton[]>(clBuy, "m_arScratchCardButtons");
            GameRun.Tap(GameRun.OnGame(() => arPackets[1].BtTradeIn));
            MessageBox clShort = WaitTop<MessageBox>();
            Assert.Contains(Ids("IDS_BUY_SCRATCH_CARD_INSUFFICIENT_RUBIES_COUNT_MSG_BOX_TEXT"), GameRun.OnGame(() => GameRun.Controls(clShort.MasterTransform).OfType<TextBox>().Select(t => t.Text).ToList()));
            Answer(clShort);
            CloseScreen(clBuy);
            CloseScreen(clLottery);
            // Restored to 40 for later tests.
            P.Resources[GameServer.Player.RUBIES] = 40;
        }

        /// <summary>
        /// The village fields and stock fields follow the same order, so index i names the same
        /// kind in both arrays.
        /// </summary>
        static readonly string[] s_arVillage = { "m_clTbAvailableManaMushrooms", "m_clTbAvailableSeedMushrooms", "m_clTbAvailableGoldMushrooms", "m_clTbAvailableEPMushrooms" };
        static readonly string[] s_arStock = { "m_clTbStockManaMushrooms", "m_clTbStockSeedMushrooms", "m_clTbStockGoldMushrooms", "m_clTbStockEPMushrooms" };

        [Fact]
        public void J24_CollectMushrooms_TheVillageEmptiesIntoTheStock()
        {
            // Mushrooms growing for 121 minutes; the village then shows 4 in all.
            P.MushroomsSince = DateTime.UtcNow.AddMinutes(-121);
            P.HarvestToday = 0;
            GameRun.ToOverview();
            // The server's resources 51 to 54, summed, are checked against the stock fields after
            // collecting.
            int iStock = new[] { 51, 52, 53, 54 }.Sum(P.Res);
            CollectMushroomsScreen clMushrooms = Open<CollectMushroomsScreen>("m_clButtonCollectMushrooms");
            Assert.Equal(4, s_arVillage.Sum(f => int.Parse(Text(clMushrooms, f))));
            TapField(clMushrooms, "m_clBtCollect");
            GameRun.WaitFor(() => s_arVillage.All(f => Str(clMushrooms, f) == "0"), "the village emptied");
            Assert.Equal(iStock + 4, new[] { 51, 52, 53, 54 }.Sum(P.Res));
            Assert.Equal(iStock + 4, s_arStock.Sum(f => int.Parse(Text(clMushrooms, f))));
            Assert.Equal(1, P.HarvestToday);
            // While open, the screen polls the mushroom data on a timer.
            Assert.True(GameRun.Field<System.Timers.Timer>(clMushrooms, "m_clTimerGetMushroomData").Enabled);
            CloseScreen(clMushrooms);
            // the closed screen polls the server no more
            Assert.False(GameRun.Field<System.Timers.Timer>(clMushrooms, "m_clTimerGetMushroomData").Enabled);
        }

        [Fact]
        public void J24b_CollectMushrooms_DepotFullGivesTheBox()
        {
            GameRun.ToOverview();
            // Mushrooms growing for 61 minutes, so there is something to collect.
            P.MushroomsSince = DateTime.UtcNow.AddMinutes(-61);
            // Resource 51 is raised by the depot bonus of the depot's level, so collecting
            // overflows the depot.
            P.Resources[51] += GameServer.Player.BuildingBonus(GameServer.Player.DEPOT, P.Buildings[GameServer.Player.DEPOT].Level);
            CollectMushroomsScreen clMushrooms = Open<CollectMushroomsScreen>("m_clButtonCollectMushrooms");
            TapField(clMushrooms, "m_clBtCollect");
            MessageBox clFull = WaitTop<MessageBox>();
            Assert.Contains(Ids("IDS_RESOURCE_CAPACITY_LIMIT_REACHED_MSG_BOX_TEXT"), GameRun.OnGame(() => GameRun.Controls(clFull.MasterTransform).OfType<TextBox>().Select(t => t.Text).ToList()));
            Assert.Equal(1, P.HarvestToday);
            Answer(clFull);
            // Resource 51 is reset to 0 for later tests.
            P.Resources[51] = 0;
            CloseScreen(clMushrooms);
        }

        // the controls of the building standing at (or the free slot with) the type
        static object Slot(BuildingsScreen clScreen, int iType) => GameRun.OnGame(() =>
            GameRun.Field<Array>(clScreen, "m_arBuildingControls").Cast<object>().First(c => (int)GameRun.Field<Enums.BuildingTypes>(c, "m_eBuilding") == iType));

        /// <summary>
        /// Places a building at a position and level with no construction running; position -1 with
        /// level 0 takes it off (J27).
        /// </summary>
        static void Build(int iType, int iPosition, int iLevel)
        {
            P.Buildings[iType].Position = iPosition;
            P.Buildings[iType].Level = iLevel;
            P.Buildings[iType].ReadyAt = default;
        }

        [Fact]
        public void J25_BuildingsOverview_DraggingOneBuildingOntoAnotherSwapsThemAfterYes()
        {
            GameRun.ToOverview();
            // Building 2 at position 1 and building 3 at position 2.
            Build(2, 1, 1);
            Build(3, 2, 1);
            BuildingsScreen clScreen = Open<BuildingsScreen>("m_clBtBuildings");
            // The drag runs from building 2's image to building 3's info area.
            Control clFrom = GameRun.Field<Control>(Slot(clScreen, 2), "m_clImgBuilding"), clTo = GameRun.Field<Control>(Slot(clScreen, 3), "m_clLytBuildingInfo");
            Point sFrom = GameRun.OnGame(() => clFrom.Rect.Center), sTo = GameRun.OnGame(() => clTo.Rect.Center);
            GameRun.Touch(TouchLocationState.Pressed, sFrom.X, sFrom.Y);
            // A Moved at the midpoint before the end point, so the finger travels between the two
            // slots.
            GameRun.Touch(TouchLocationState.Moved, (sFrom.X + sTo.X) / 2, (sFrom.Y + sTo.Y) / 2);
            GameRun.Touch(TouchLocationState.Moved, sTo.X, sTo.Y);
            GameRun.Touch(TouchLocationState.Released, sTo.X, sTo.Y);
            // Yes confirms the swap, and the two positions exchange on the server.
            Answer(WaitTop<MessageBox>(), "m_clBtYes");
            Assert.Equal(2, P.Buildings[2].Position);
            Assert.Equal(1, P.Buildings[3].Position);
            CloseScreen(clScreen);
        }

        [Fact]
        public void J26_BuildingDetails_ExtendThenCancel_ThenInstantExtension()
        {
            GameRun.ToOverview();
            // building 2 on position 1, which J25's swap left to building 3: one building a position, as on the server
            Build(2, 1, 1);
            Build(3, 2, 1);
            // At least 1000 gold and 10 rubies, loaded into the client by the relogin.
            P.Resources[GameServer.Player.GOLD] = Math.Max(P.Res(GameServer.Player.GOLD), 1000);
            P.Resources[GameServer.Player.RUBIES] = Math.Max(P.Res(GameServer.Player.RUBIES), 10);
            Relogin();
            GameRun.ToOverview();
            int iGold = P.Res(GameServer.Player.GOLD), iRubies = P.Res(GameServer.Player.RUBIES);
            BuildingsScreen clScreen = Open<BuildingsScreen>("m_clBtBuildings");
            GameRun.Tap(GameRun.Field<Control>(Slot(clScreen, 2), "m_clBtDetailsOrBuild"));
            BuildingDetailsScreen clDetails = WaitTop<BuildingDetailsScreen>();
            TapField(clDetails, "m_clBtExtend");
            GameRun.WaitFor(() => P.Buildings[2].ReadyAt != default, "the extension started");
            // Extending from level 1 costs 400 gold.
            Assert.Equal(iGold - 400, P.Res(GameServer.Player.GOLD));

            GameRun.WaitFor(() => GameRun.Field<Control>(clDetails, "m_clBtCancelExtension").Visible, "the cancel button");
            TapField(clDetails, "m_clBtCancelExtension");
            Answer(WaitTop<MessageBox>());
            Assert.Equal(default, P.Buildings[2].ReadyAt);
            // Cancelling refunds the 400 and clears ReadyAt on the server.
            Assert.Equal(iGold, P.Res(GameServer.Player.GOLD));
            // no countdown left: the buildings screen would end it every second anew, resetting the details' buttons
            Assert.Equal(0L, GameRun.Field<long>(Slot(clScreen, 2), "m_lUpgradeTimer"));

            // started a while after the screen opened: it ends the full duration after the start
            System.Threading.Thread.Sleep(2000);
            TapField(clDetails, "m_clBtExtend");
            GameRun.WaitFor(() => GameRun.Field<Button>(clDetails, "m_clBtInstantExtension").Enabled && GameRun.Field<Control>(clDetails, "m_clBtInstantExtension").Visible, "the instant extension button");
            // The construction ends 1200 s after this second start.
            AssertEndsIn(clDetails, 1200);
            TapField(clDetails, "m_clBtInstantExtension");
            GameRun.WaitFor(() => P.Buildings[2].Level == 2, "the building extended");
            // The instant extension costs 5 rubies and raises the building to level 2.
            Assert.Equal(iRubies - 5, P.Res(GameServer.Player.RUBIES));
            CloseScreen(clDetails);
            // The buildings screen's slot shows the new level.
            Assert.Contains("2", Text(Slot(clScreen, 2), "m_clTbLevel"));
            CloseScreen(clScreen);

            // opened while a construction runs: it ends when the server says, not the full duration from now
            P.Buildings[2].ReadyAt = DateTime.UtcNow.AddHours(1);
            clScreen = Open<BuildingsScreen>("m_clBtBuildings");
            GameRun.Tap(GameRun.Field<Control>(Slot(clScreen, 2), "m_clBtDetailsOrBuild"));
            clDetails = WaitTop<BuildingDetailsScreen>();
            // 3600 s from now, as the server's ReadyAt says.
            AssertEndsIn(clDetails, 3600);
            // Cleared so no construction runs in later tests.
            P.Buildings[2].ReadyAt = default;
            CloseScreen(clDetails);
            CloseScreen(clScreen);
        }

        static void AssertEndsIn(BuildingDetailsScreen clDetails, int iSeconds)
        {
            string strText = Text(clDetails, "m_clTbExtensionInProgress");
            // The text must contain the local long time of iSeconds - 2, - 1 or + 0 seconds from
            // now (Range(-2, 3)), allowing up to two seconds since the start. For example, 1200
            // accepts 1198, 1199 or 1200 s ahead.
            Assert.Contains(GameRun.OnGame(() => Enumerable.Range(-2, 3).Select(i => DateTime.Now.AddSeconds(iSeconds + i).ToLongTimeString()).ToArray()), strText.Contains);
        }

        [Fact]
        public void J27_BuildOnAFreeSlot_TheChosenBuildingFillsIt()
        {
            GameRun.ToOverview();
            // Building 5 is taken off (position -1, level 0), so a slot is free.
            Build(5, -1, 0);
            BuildingsScreen clScreen = Open<BuildingsScreen>("m_clBtBuildings");
            // the first free slot in the screen's order (top left, top right, bottom left, bottom right)
            object clFree = Slot(clScreen, (int)Enums.BuildingTypes.FREE);
            int iFree = (int)GameRun.Field<Enums.BuildingPositions>(clFree, "m_eBuildingPosition");
            // No building on the server stands on the free slot.
            Assert.True(P.Buildings.Values.All(b => b.Position != iFree));
            GameRun.Tap(GameRun.Field<Control>(clFree, "m_clBtDetailsOrBuild"));
            BuildingSelectionScreen clSelect = WaitTop<BuildingSelectionScreen>();
            // Building 5 is picked by the radio button whose UserData is 5.
            RadioButton clLibrary = GameRun.OnGame(() => GameRun.Controls(clSelect.MasterTransform).OfType<RadioButton>().First(r => (int)r.UserData == 5));
            GameRun.Tap(clLibrary);
            TapField(clSelect, "m_clBtBuild");
            GameRun.WaitFor(() => Gone(clSelect), "the selection closed");
            Assert.Equal(iFree, P.Buildings[5].Position);
            // Building starts a construction at once, and the slot then offers Details.
            Assert.NotEqual(default, P.Buildings[5].ReadyAt);
            Assert.Equal(Ids("IDS_DETAILS"), Text(Slot(clScreen, 5), "m_clBtDetailsOrBuild"));

            // cancelling the new building's construction frees its own slot again
            GameRun.Tap(GameRun.Field<Control>(Slot(clScreen, 5), "m_clBtDetailsOrBuild"));
            BuildingDetailsScreen clDetails = WaitTop<BuildingDetailsScreen>();
            GameRun.WaitFor(() => GameRun.Field<Control>(clDetails, "m_clBtCancelExtension").Visible, "the cancel button");
            TapField(clDetails, "m_clBtCancelExtension");
            Answer(WaitTop<MessageBox>());
            GameRun.WaitFor(() => Gone(clDetails), "the details closed");
            // Cancelling the construction takes building 5 off again (position -1). The same slot
            // is again the first free one and offers Build.
            Assert.Equal(-1, P.Buildings[5].Position);
            clFree = Slot(clScreen, (int)Enums.BuildingTypes.FREE);
            Assert.Equal(iFree, (int)GameRun.Field<Enums.BuildingPositions>(clFree, "m_eBuildingPosition"));
            Assert.Equal(Ids("IDS_BUILD"), Text(clFree, "m_clBtDetailsOrBuild"));
            CloseScreen(clScreen);
        }

        [Fact]
        public void J28p_PaymentScreenListsTheRubyPacketsWithTheirPrices()
        {
            GameRun.ToOverview();
            PaymentScreen clPayment = Open<PaymentScreen>("m_clBtPayment");
            // The product list must not be empty. Each button shows name, amount in the
            // translation culture, and price on three lines, in the list's order.
            ProductManager.SProductInfo[] arProducts = GameRun.OnGame(() => ProductManager.GetProducts());
            Assert.NotEmpty(arProducts);
            string[] arTexts = GameRun.OnGame(() => GameRun.Field<ImageTextButton[]>(clPayment, "m_arBtProducts").Select(b => b.Text).ToArray());
            Assert.Equal(arProducts.Select(p => GameRun.OnGame(() => string.Format("{0}\n{1}\n{2}", p.m_strName, p.m_iAmount.ToString("n0", Translations.Culture), p.m_strPrice))), arTexts);
            Assert.All(arProducts, p => Assert.False(string.IsNullOrEmpty(p.m_strPrice)));
            CloseScreen(clPayment);
        }

        [Fact]
        public void J29_Options_SoundEffectsAndBuildNumberToggle_ChangingTheLanguageRetranslates()
        {
            GameRun.ToOverview();
            OptionsScreen clOptions = Open<OptionsScreen>("m_clBtOptions");
            // Each checkbox tap flips its setting, so two taps restore it.
            bool bSound = GameRun.OnGame(() => GameSettings.GetSoundEffectsEnabled());
            TapField(clOptions, "m_clCbSoundEffects");
            Assert.Equal(!bSound, GameRun.OnGame(() => GameSettings.GetSoundEffectsEnabled()));
            TapField(clOptions, "m_clCbSoundEffects");
            Assert.Equal(bSound, GameRun.OnGame(() => GameSettings.GetSoundEffectsEnabled()));
            TapField(clOptions, "m_clCbDisplayBuildNumber");
            Assert.True(GameRun.OnGame(() => MiramagiaGame.Instance.DisplayBuildNumber));
            TapField(clOptions, "m_clCbDisplayBuildNumber");
            Assert.False(GameRun.OnGame(() => MiramagiaGame.Instance.DisplayBuildNumber));

            Translations.ELanguage eLanguage = GameRun.OnGame(() => GameSettings.GetLanguage());
            // Switches to whichever of English and German is not set, checks a retranslated text,
            // then switches back.
            ChooseLanguage(clOptions, eLanguage == Translations.ELanguage.ENGLISH ? Translations.ELanguage.GERMAN : Translations.ELanguage.ENGLISH);
            Assert.Equal(Ids("IDS_LOGOUT"), Text(clOptions, "m_clBtLogout"));
            Assert.NotEqual(eLanguage, GameRun.OnGame(() => GameSettings.GetLanguage()));
            ChooseLanguage(clOptions, eLanguage);
            Assert.Equal(eLanguage, GameRun.OnGame(() => GameSettings.GetLanguage()));
            CloseScreen(clOptions);
        }

        static void ChooseLanguage(OptionsScreen clOptions, Translations.ELanguage eLanguage)
        {
            TapField(clOptions, "m_clBtSelectLanguage");
            SelectLanguageScreen clScreen = WaitTop<SelectLanguageScreen>();
            SlideSelection clSlide = GameRun.Field<SlideSelection>(clScreen, "m_clSrLanguages");
            // The carousel entry and the button array are both indexed by the enum's value; the
            // entry is centred before its button is tapped.
            GameRun.OnGame(() => clSlide.Entry = (int)eLanguage);
            GameRun.Settle();
            GameRun.Tap(GameRun.Field<LanguageButton[]>(clScreen, "m_arBtLanguages")[(int)eLanguage]);
            // Done when the options screen is topmost again with the language set.
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() == clOptions && GameSettings.GetLanguage() == eLanguage, "the language chosen");
            GameRun.Settle();
        }

        [Fact]
        public void J30_OptionsCreditsOpenAndClose()
        {
            GameRun.ToOverview();
            OptionsScreen clOptions = Open<OptionsScreen>("m_clBtOptions");
            TapField(clOptions, "m_clBtCredits");
            // Answer closes the credits with its OK button; CreditsScreen is passed where a
            // MessageBox is taken.
            Answer(WaitTop<CreditsScreen>());
            Assert.Same(clOptions, Top<OptionsScreen>());
            CloseScreen(clOptions);
        }

        [Fact]
        public void J31_LogoutFromTheOptions_BackToTheTitle()
        {
            GameRun.ToOverview();
            OptionsScreen clOptions = Open<OptionsScreen>("m_clBtOptions");
            TapField(clOptions, "m_clBtLogout");
            MessageBox clAsk = WaitTop<MessageBox>();
            // No keeps the player logged in on the server.
            Answer(clAsk, "m_clBtNo");
            Assert.True(P.LoggedIn);
            TapField(clOptions, "m_clBtLogout");
            // Yes logs out to the title. Server and client both show logged out, and the
            // welcome-screen flag is set for the next login.
            Answer(WaitTop<MessageBox>(), "m_clBtYes");
            GameRun.WaitForState(States.TITLE_SCREEN);
            Assert.False(P.LoggedIn);
            Assert.False(GameRun.OnGame(() => CUser.Instance.IsLoggedIn));
            Assert.True(GameRun.OnGame(() => CUser.Instance.DisplayWelcomeScreen));
        }
    }
}
