using System;
using System.Linq;
using BF_GUI;
using GameStates;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace VellaVo.GameTests
{
    static partial class GameRun
    {
        // The garden from any state: the overview, its field button, the garden loaded; the video-ad info box closed.
        public static OverlayWorkMode ToGarden()
        {
            if (OnGame(() => StateManager.CurrentState) != States.WORK_MODE)
            {
                ScratchOverview();
                OverlayOverviewMode clOverview = OnGame(() => StateManager.GetDesktopPanel() as OverlayOverviewMode);
                OnGame(() => Field<SlideSelection>(clOverview, "m_clSlideSelection").Entry = 0);
                Settle();
                Tap(Field<Button>(clOverview, "m_clBtOpenField"));
            }
            WaitForState(States.WORK_MODE);
            WaitFor(() => !Field<bool>(Field<CBaseState[]>(null, typeof(StateManager), "m_arrStates")[(int)States.WORK_MODE], "m_bLoadingData"), "the garden", 60);
            OverlayWorkMode clGarden = OnGame(() => StateManager.GetDesktopPanel() as OverlayWorkMode);
            if (OnGame(() => StateManager.GetTopMostPanel()) is VideoAdInfoScreen clInfo)
            {
                Settle();
                Tap(Field<Button>(clInfo, "m_clBtOK"));
            }
            WaitFor(() => StateManager.GetTopMostPanel() == clGarden, "no box over the garden");
            return clGarden;
        }

        public static T Field<T>(object clObject, Type t, string strName)
        {
            return (T)t.GetField(strName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(null);
        }

        static void ScratchOverview()
        {
            WaitForState(States.TITLE_SCREEN);
            WaitFor(() => StateManager.GetTopMostPanel() is TitleScreen || StateManager.GetTopMostPanel() is SelectLanguageScreen, "title");
            OnGame(() =>
            {
                if (StateManager.GetTopMostPanel() is SelectLanguageScreen s) s.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
                GameSettings.SetLanguage(Translations.ELanguage.ENGLISH);
                GameSettings.SetServerAddress("http://s1.gameserver-de.example");
                GameSettings.SetServerID("1");
                GameSettings.SetServerName("Local");
                GameSettings.SetLoginEMailAddress(Player.Email);
                GameSettings.SetRememberedPasswordHash(Player.PasswordHash);
            });
            Settle();
            OnGame(() => typeof(TitleScreen).GetMethod("FastLogin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(StateManager.GetTopMostPanel(), null));
            WaitForState(States.OVERVIEW_MODE);
            WaitFor(() => StateManager.GetDesktopPanel() is OverlayOverviewMode, "overview");
            for (int i = 0; i < 10 && !OnGame(() => StateManager.GetTopMostPanel() is OverlayOverviewMode); i++)
            {
                Settle(); Settle();
                OnGame(() => { if (!(StateManager.GetTopMostPanel() is OverlayOverviewMode)) StateManager.GetTopMostPanel().Close(ControlPanel.ECloseCode.CLOSE_CODE_OK); });
            }
            WaitFor(() => StateManager.GetTopMostPanel() is OverlayOverviewMode, "overview without boxes");
        }
    }

    public partial class GameJobs
    {
        [Fact]
        public void J32x_Scratch()
        {
            OverlayWorkMode clGarden = GameRun.ToGarden();
            GameRun.Settle();
            string dump = GameRun.OnGame(() =>
            {
                var p = StateManager.GetTopMostPanel();
                return p.GetType().FullName + "\n" + string.Join("\n", GameRun.Controls(GameRun.Field<Control>(p, "m_clMasterTransform")).Select(c => c.GetType().Name + " " + c.Rect + " vis=" + c.Visible + " " + ((c as TextBox)?.Text ?? "")))
                    + "\nzoom " + GardenView.Instance.Zoom + " view " + GardenView.Instance.ViewRect
                    + "\n" + string.Join(" ", Enumerable.Range(0, 81).Select(i => Garden.Instance.GetTileContainer(i % 9, i / 9).GardenTile.GetType().Name[0]));
            });
            System.IO.Directory.CreateDirectory("/tmp/j12");
            System.IO.File.WriteAllText("/tmp/j12/dump.txt", dump);
        }
    }
}
