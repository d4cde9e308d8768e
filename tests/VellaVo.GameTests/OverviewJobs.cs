using System;
using System.Linq;
using System.Threading;
using BF_GUI;
using GameStates;
using Xunit;
using Xunit.Abstractions;

namespace VellaVo.GameTests
{
    public partial class GameJobs
    {
        static void ScratchToOverview()
        {
            GameRun.WaitForState(States.TITLE_SCREEN);
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() is TitleScreen || StateManager.GetTopMostPanel() is SelectLanguageScreen, "title");
            GameRun.OnGame(() =>
            {
                if (StateManager.GetTopMostPanel() is SelectLanguageScreen s) s.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
                GameSettings.SetLanguage(Translations.ELanguage.ENGLISH);
                GameSettings.SetServerAddress("http://s1.gameserver-de.example");
                GameSettings.SetServerID("1");
                GameSettings.SetServerName("Local");
                GameSettings.SetLoginEMailAddress(GameRun.Player.Email);
                GameSettings.SetRememberedPasswordHash(GameRun.Player.PasswordHash);
            });
            GameRun.Settle();
            GameRun.OnGame(() => typeof(TitleScreen).GetMethod("FastLogin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(StateManager.GetTopMostPanel(), null));
            GameRun.WaitForState(States.OVERVIEW_MODE);
        }

        [Fact]
        public void J13x_Scratch()
        {
            ScratchToOverview();
            GameRun.WaitFor(() => StateManager.GetTopMostPanel() != null, "panel", 60);
            GameRun.Settle(); GameRun.Settle();
            string dump = GameRun.OnGame(() =>
            {
                var p = StateManager.GetTopMostPanel();
                return p.GetType().FullName + "\n" + string.Join("\n", GameRun.Controls(p.MasterTransform).Select(c => c.GetType().Name + " " + c.Rect + " " + ((c as TextBox)?.Text ?? "")));
            });
            System.IO.File.WriteAllText("/tmp/j11/dump.txt", dump);
        }
    }
}
