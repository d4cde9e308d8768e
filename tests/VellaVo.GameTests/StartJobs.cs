using System.Threading;
using BF_GUI;
using GameStates;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace VellaVo.GameTests
{
    // The jobs of the game, played from the program's start in one game: they run in the order of their names.
    [TestCaseOrderer("VellaVo.GameTests.ByName", "VellaVo.GameTests")]
    public partial class GameJobs
    {
        [Fact]
        public void J01_StartShowsTheTitleWithTheLanguageChoice_TheChosenLanguageIsStoredAndTheVersionChecked()
        {
            // The language choice is part of the title screen, so wait for the title state first.
            GameRun.WaitForState(States.TITLE_SCREEN);
            SelectLanguageScreen clScreen = null;
            // Wait for the field as well as the panel: the slide selection can still be null right
            // after the screen shows.
            GameRun.WaitFor(() => (clScreen = StateManager.GetTopMostPanel() as SelectLanguageScreen) != null
                && GameRun.Field<SlideSelection>(clScreen, "m_clSrLanguages") != null, "the language choice");
            // On the first start no language is stored yet, so the setting reads NUM_LANGUAGES.
            Assert.Equal(Translations.ELanguage.NUM_LANGUAGES, GameRun.OnGame(() => GameSettings.GetLanguage()));

            // slide German into the middle and tap it
            GameRun.TapEntry(GameRun.Field<SlideSelection>(clScreen, "m_clSrLanguages"), GameRun.Field<LanguageButton[]>(clScreen, "m_arBtLanguages")[(int)Translations.ELanguage.GERMAN]);

            GameRun.WaitFor(() => GameSettings.GetLanguage() == Translations.ELanguage.GERMAN, "German stored");
            // the version check answered: no box over the title screen
            Assert.IsType<TitleScreen>(GameRun.OnGame(() => StateManager.GetTopMostPanel()));
        }

        [Fact]
        public void J99_BackOnTheTitleAsksToExit_YesClosesTheGame()
        {
            GameRun.ToTitle();
            GameRun.Key(Keys.Escape);
            MessageBox clExit = GameRun.WaitForPanel<MessageBox>();

            GameRun.Tap(GameRun.Field<Button>(clExit, "m_clBtYes"));
            // Give the game up to 30 seconds to close, then check it ended without an error.
            Assert.True(SpinWait.SpinUntil(() => GameRun.Exited, 30000), "the game did not end");
            Assert.Null(GameRun.GameError);
        }
    }
}
