/*
 * Tests the game's contact with platform services: the quick-start sign-in, in-app billing, video
 * ads, analytics and resuming from the background. Each test first reaches the overview with
 * GameRun.ToOverview. It then sets what the server side will report by writing to GameRun.Player
 * before the step that reads it (a login, a resume or a tap), and it reads the game's own state
 * back through GameRun.OnGame. Resume, EnterGarden and WaitForBox are the shared helpers. Resume
 * toggles the platform's IsActive, EnterGarden walks the overview carousel into WORK_MODE, and
 * WaitForBox matches the top-most MessageBox by its translated caption and text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using BF_GUI;
using GameStates;
using GooglePlay.Billing;
using Xunit;

namespace VellaVo.GameTests
{
    // The jobs that meet the platform's services through their stand-ins: Facebook sign-in (ends cancelled), Google Play
    // billing (unpaid unless a test pays), GAN video ads (no video), Renvario analytics (null JNI handles), and resume.
    public partial class GameJobs
    {
        [Fact]
        public void J10_FacebookQuickStart_TheSignInEndsCancelled_TheTitleStaysUsable()
        {
            GameRun.ToOverview();
            // The flag is set while logged in, so the title screen that ToTitle's logout builds
            // finds it and Start game takes the Facebook path.
            GameRun.OnGame(() => GameSettings.SetFacebookQuickstart(true));    // stored by an earlier Facebook login
            GameRun.ToTitle();
            int iCancelled = 0;
            // Only AuthFail messages equal to "Action Canceled" add to the count, so a different
            // failure leaves the wait below to time out instead of passing.
            SessionEvents.AuthFailEvent fnFail = s => iCancelled += s == "Action Canceled" ? 1 : 0;
            GameRun.OnGame(() => SessionEvents.AuthFail += fnFail);
            try
            {
                TitleScreen clTitle = GameRun.WaitForPanel<TitleScreen>();
                // "Start game" signs in with Facebook; a second tap works as the first
                for (int i = 1; i <= 2; i++)
                {
                    GameRun.Tap(GameRun.Field<TextButton>(clTitle, "m_clBtContinue"));
                    // The loop index is also the expected count: the i-th tap must bring the count
                    // to i.
                    GameRun.WaitFor(() => iCancelled == i, "the Facebook sign-in to end cancelled");
                    GameRun.Settle();
                    Assert.Equal(States.TITLE_SCREEN, GameRun.OnGame(() => StateManager.CurrentState));
                    // Assert.Same requires the very TitleScreen taken before the taps, so a
                    // rebuilt title or a box over it fails here.
                    Assert.Same(clTitle, GameRun.OnGame(GameRun.TopPanel));
                }
            }
            finally
            {
                // Unsubscribing and clearing the flag in finally keeps a failed wait from leaving
                // the Facebook path switched on for the tests that follow.
                GameRun.OnGame(() => { SessionEvents.AuthFail -= fnFail; GameSettings.SetFacebookQuickstart(false); });
            }
            GameRun.ToOverview();
        }

        [Fact]
        public void J15_APaidPurchaseIsDeliveredAtTheNextLogin_TheRubiesArriveAndThePlayerIsTold()
        {
            GameRun.ToOverview();
            // Index 2 of the server-side resources is the count that is later compared with
            // CUser.Instance.Rubies.
            int iRubies = GameRun.Player.Resources[2];
            // The payload is "ServerID:UserID", read on the game thread, and is passed with the
            // product id to MarkPurchasePaid below.
            string strPayload = GameRun.OnGame(() => ServerCall.RPC.ServerID + ":" + CUser.Instance.UserID);
            // the player paid for 50 rubies in the store's dialog, which only a test can say; the server's payment check agrees
            GameRun.Player.PaidOrders.Add(InAppBillingService.MarkPurchasePaid("1002", strPayload));

            GameRun.ToTitle();
            // The test taps Start game itself rather than calling ToOverview, because ToOverview's
            // CloseDialog would close the purchase box this test waits for.
            GameRun.Tap(GameRun.Field<TextButton>(GameRun.WaitForPanel<TitleScreen>(), "m_clBtContinue"));
            MessageBox clBox = WaitForBox("IDS_PURCHASE_COMPLETED", null);
            // The server-side count is checked at once, but the client's Rubies value is polled,
            // since CUser may update after the box opens.
            Assert.Equal(iRubies + 50, GameRun.Player.Resources[2]);
            GameRun.WaitFor(() => CUser.Instance.Rubies == iRubies + 50, "the rubies shown");
            GameRun.Tap(GameRun.Field<TextButton>(clBox, "m_clBtOk"));
            GameRun.ToOverview();
        }

        [Fact]
        public void J28_BuyingRubies_TheStoreAnswersUnpaid_ThePlayerIsToldAndGetsNoRubies()
        {
            GameRun.ToOverview();
            int iRubies = GameRun.Player.Resources[2];
            OverlayOverviewMode clOverview = (OverlayOverviewMode)GameRun.OnGame(() => StateManager.GetDesktopPanel());
            GameRun.TapEntry(GameRun.Field<SlideSelection>(clOverview, "m_clSlideSelection"), GameRun.Field<Control>(clOverview, "m_clBtPayment"));
            PaymentScreen clPayment = GameRun.WaitForPanel<PaymentScreen>();
            // Product button index 1 on the payment screen; its pack is tapped through TapEntry so
            // it is slid into place first.
            ImageTextButton clBtPack = GameRun.Field<ImageTextButton[]>(clPayment, "m_arBtProducts")[1];
            // The product buttons sit in the payment screen's first SlideSelection, found on the
            // game thread by walking MasterTransform's controls.
            GameRun.TapEntry(GameRun.OnGame(() => GameRun.Controls(clPayment.MasterTransform).OfType<SlideSelection>().First()), clBtPack);

            // The failed caption with the cancelled text is the unpaid answer; any other box keeps
            // WaitFor waiting until it times out.
            MessageBox clBox = WaitForBox("IDS_PURCHASE_FAILED", "IDS_PURCHASE_CANCELLED");
            Assert.Equal(iRubies, GameRun.Player.Resources[2]);
            Assert.Equal(iRubies, GameRun.OnGame(() => CUser.Instance.Rubies));
            GameRun.Tap(GameRun.Field<TextButton>(clBox, "m_clBtOk"));
            // Waits until the overview is top-most again, so no box is left over for the next
            // test.
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() == clOverview, "the overview");
        }

        [Fact]
        public void J48_VideoAdInfoOnEnteringTheGarden_DontShowAnymoreIsStored()
        {
            GameRun.ToOverview();
            // Switches the info screen back on, since a "Don't show anymore" stored earlier would
            // hide it.
            GameRun.OnGame(() => GameSettings.SetDisplayVideoAdInfoScreen(true));
            VideoAdInfoScreen clInfo = EnterGarden<VideoAdInfoScreen>();
            GameRun.Tap(GameRun.Field<CheckBox>(clInfo, "m_clChkDontShowAnymore"));
            // The checkbox stores the setting at once, before OK is tapped.
            Assert.False(GameRun.OnGame(() => GameSettings.DisplayVideoAdInfoScreen()));
            GameRun.Tap(GameRun.Field<TextButton>(clInfo, "m_clBtOK"));

            GameRun.ToOverview();
            // Entering again must reach OverlayWorkMode directly; if the info screen still showed,
            // WaitForPanel<OverlayWorkMode> would time out.
            EnterGarden<OverlayWorkMode>();
        }

        [Fact]
        public void J49_AdButton_NoVideoAvailableIsShown_AVideoWatchedToItsEndSpeedsUpTheGrowingPlants()
        {
            GameRun.ToOverview();
            // Tile (0,0) is made a type-101 plant sown now, ripe in an hour and not yet sped up,
            // and NextAdAt lies one second in the past, so the garden loads with an ad due and a
            // plant to speed up.
            GameServer.Tile clTile = GameRun.Player.TileAt(0, 0);
            clTile.Type = 101;
            clTile.SownAt = DateTime.UtcNow;
            clTile.RipeAt = DateTime.UtcNow.AddHours(1);
            clTile.SpeedUsed = false;
            GameRun.Player.NextAdAt = DateTime.UtcNow.AddSeconds(-1);
            OverlayWorkMode clGarden = GameRun.ToGarden();

            GameRun.Tap(GameRun.Field<Button>(clGarden, "m_clBtAdBonus"));
            // The first tap on the ad button finds no video and must answer with the no-video box.
            GameRun.Tap(GameRun.Field<TextButton>(WaitForBox("IDS_ACTION_NOT_POSSIBLE", "IDS_NO_VIDEO_AVAILABLE"), "m_clBtOk"));
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() == clGarden, "the garden");

            // a video the SDK shows and hides again after the minimum watching time
            GameRun.OnGame(() => GANManager.VideoAdListener.OnAdvertisingWillShow());
            // The hide is reported 10,100 ms after the show.
            Thread.Sleep(10100);
            GameRun.OnGame(() => GANManager.VideoAdListener.OnAdvertisingDidHide());
            MessageBox clBox = WaitForBox("IDS_SPEED_GROWING_MSG_BOX_CAPTION", null);
            // clTile is the server-side tile, so SpeedUsed confirms the speed-up reached the
            // server; a positive TimeToNextAdPlayback shows the client started a new wait.
            Assert.True(clTile.SpeedUsed);
            Assert.True(GameRun.OnGame(() => Garden.Instance.TimeToNextAdPlayback) > 0);
            GameRun.Tap(GameRun.Field<TextButton>(clBox, "m_clBtOk"));
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() == clGarden, "the garden");
        }

        [Fact]
        public void J53_Resume_TheOverviewAndTheGardenShowTheServersNewState()
        {
            GameRun.ToOverview();
            OverlayOverviewMode clOverview = (OverlayOverviewMode)GameRun.OnGame(() => StateManager.GetDesktopPanel());
            SlideSelection clSlide = GameRun.Field<SlideSelection>(clOverview, "m_clSlideSelection");
            Control clBtWheel = GameRun.Field<Control>(clOverview, "m_clBtOpenWheelOfFortune");
            // The carousel entry is set directly without a tap, so the overview's info box
            // describes the wheel button.
            GameRun.OnGame(() => clSlide.Entry = Enumerable.Range(0, clSlide.GetEntryCount()).First(i => clSlide.GetEntryCtrl(i) == clBtWheel));
            TextBox clTbInfo = GameRun.Field<TextBox>(GameRun.Field<Control>(clOverview, "m_clBtOverviewInfo"), "m_clTbDescription");
            // Each pair gives the server's wheel attempts and the text expected after a resume: 1
            // attempt shows the plain wheel description, 0 attempts the free-try text.
            foreach (var (iAttempts, strShown) in new[] { (1, "IDS_OVERVIEW_BUTTON_DESCRIPTION_WHEEL_OF_FORTUNE"), (0, "IDS_FREE_WHEEL_OF_FORTUNE_TRY_AVAILABLE") })
            {
                GameRun.Player.Wheel.Attempts = iAttempts;
                Resume();
                // The text is polled because the reload that follows a resume is not finished when
                // Resume returns.
                GameRun.WaitFor(() => clTbInfo.Text == Translations.GetString(strShown), strShown);
            }

            GameRun.ToGarden();
            GameServer.Tile clTile = GameRun.Player.TileAt(4, 4);
            // Type 101 must appear as a PlantTile after a resume and 100 as any other tile, so the
            // garden must both gain and lose the plant from the server's state.
            foreach (int iType in new[] { 101, 100 })
            {
                clTile.Type = iType;
                clTile.SownAt = DateTime.UtcNow;
                clTile.RipeAt = DateTime.UtcNow.AddHours(1);
                Resume();
                GameRun.WaitFor(() => Garden.Instance.GetTileContainer(4, 4).GardenTile is PlantTile == (iType == 101), "the tile " + iType);
            }
        }

        [Fact]
        public void J54_Analytics_TheAppGoingToTheBackgroundAndBack_ItsEventsPassThroughTheRenvarioBindings()
        {
            GameRun.ToOverview();
            // the window loses the focus: onPause, onStop (StopSession); gets it back: onStart (Init, the launch, device, OS and
            // resolution events), onResume (StartSession)
            Resume();
            GameRun.Settle();
            // The test passes when no GameError was recorded and the overview is still top-most
            // after the focus round trip.
            Assert.Null(GameRun.GameError);
            Assert.IsType<OverlayOverviewMode>(GameRun.OnGame(() => StateManager.GetTopMostPanel()));
        }

        // The game's window loses the focus and gets it back, as MonoGame's platform reports SDL's focus events: the host
        // pauses and resumes the activity, as Android does when the player leaves the app and comes back.
        static void Resume()
        {
            // Platform is a non-public field of MonoGame's Game, read by reflection so that
            // IsActive can be set as the platform does on focus events.
            object clPlatform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MiramagiaGame.Instance);
            // With true first, the following false is a real change even if the window was
            // inactive, and the last true gives the focus back.
            foreach (bool bFocus in new[] { true, false, true })
                GameRun.OnGame(() => clPlatform.GetType().GetProperty("IsActive").SetValue(clPlatform, bFocus));
        }

        // From the overview into the garden by its field button; the panel of type T is then top-most.
        static T EnterGarden<T>() where T : Panel
        {
            OverlayOverviewMode clOverview = (OverlayOverviewMode)GameRun.OnGame(() => StateManager.GetDesktopPanel());
            GameRun.TapEntry(GameRun.Field<SlideSelection>(clOverview, "m_clSlideSelection"), GameRun.Field<Control>(clOverview, "m_clBtOpenField"));
            GameRun.WaitForState(States.WORK_MODE);
            // Settled waits for the garden state to finish loading before WaitForPanel looks for
            // T, so a panel still left from the overview is not taken.
            GameRun.Settled();
            return GameRun.WaitForPanel<T>();
        }

        // Waits for a message box with this caption (and text) on top.
        static MessageBox WaitForBox(string strCaption, string strText)
        {
            MessageBox clBox = null;
            // The caption and text are compared with Translations.GetString on each poll, so they
            // follow the active language; a null strText accepts any text.
            GameRun.WaitFor(() => (clBox = GameRun.TopPanel() as MessageBox) != null && clBox.Caption == Translations.GetString(strCaption)
                && (strText == null || GameRun.Field<TextBox>(clBox, "m_clTbText").Text == Translations.GetString(strText)), strCaption);
            // Lets WaitForPanel's opening check pass for the box before the caller taps one of its
            // buttons.
            GameRun.WaitForPanel<MessageBox>();
            return clBox;
        }
    }
}
