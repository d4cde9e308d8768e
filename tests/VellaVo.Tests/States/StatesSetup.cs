using System;
using System.Reflection;
using System.Threading;
using Android.App;
using BF_GUI;
using GameStates;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Screens;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests
{
	// The game's start as far as the states need it, and the game loop's frames, for tests running inside Gfx.Run
	// in the "RPC" collection. The states load in the background, as in the game; each frame serves the UI-thread work
	// those threads queue.
	static class StatesSetup
	{
		static readonly MethodInfo s_clRunQueuedUiThreadActions = typeof(Game).Assembly
			.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);
		static readonly FieldInfo s_clStates = typeof(StateManager).GetField("m_arrStates", BindingFlags.NonPublic | BindingFlags.Static);
		static readonly FieldInfo s_clLoadingData = typeof(CBaseState).GetField("m_bLoadingData", BindingFlags.NonPublic | BindingFlags.Instance);
		/// <summary>
		/// StateManager.Init runs once per process. Later tests reuse the manager and only go back
		/// to the splash screen.
		/// </summary>
		static bool s_bStarted;
		static TimeSpan s_sTotalTime;

		// MiramagiaGame.Initialize: settings, GUI, fonts, textures, the state manager (once), Facebook; then the first state
		public static GameServer.Player Init()
		{
			GameServer.Player clPlayer = ScreensSetup.Init();
			GameSettings.SetLanguage(Translations.ELanguage.ENGLISH);
			Translations.ActiveLanguage = Translations.ELanguage.ENGLISH;
			FacebookManager.Instance.Init((GameActivity)Game.Activity);

			if (!s_bStarted)
			{
				StateManager.Init(Gfx.Device, Gfx.Content);
				s_bStarted = true;
			}
			StateManager.GoToState(States.SPLASH_SCREEN);
			return clPlayer;
		}

		// one frame: Android's UI-thread queue (RunOnUiThread, service connections, activity results), MonoGame's queued
		// UI-thread work (textures made by loading threads), then MiramagiaGame.Update/Draw's StateManager calls
		public static void Frame()
		{
			Activity.RunPendingUiActions();
			s_clRunQueuedUiThreadActions.Invoke(null, null);

			// Every frame is a fixed 0.25 s, so four frames make one second. The total keeps
			// growing across tests, so game time never goes back.
			TimeSpan sElapsed = TimeSpan.FromSeconds(0.25);
			s_sTotalTime += sElapsed;
			GameTime clGameTime = new GameTime(s_sTotalTime, sElapsed);
			StateManager.Update(clGameTime);
			StateManager.Draw(clGameTime);
		}

		// runs frames (or the given step) until done
		public static void WaitUntil(Func<bool> delDone, Action delStep = null)
		{
			DateTime sUntil = DateTime.UtcNow.AddSeconds(30);
			while (!delDone())
			{
				// Fails the test after 30 seconds instead of looping forever.
				Assert.True(DateTime.UtcNow < sUntil, "timed out");
				(delStep ?? Frame)();
				// Leaves time for the background loading threads between steps.
				Thread.Sleep(10);
			}
		}

		public static T WaitFor<T>(Func<T> delFind) where T : class
		{
			T result = null;
			// Returns the first non-null value found.
			WaitUntil(() => (result = delFind()) != null);
			return result;
		}

		// the current state has loaded its data (m_bLoadingData, which its Draw goes by)
		public static void WaitUntilLoaded()
		{
			// The state array is indexed by CurrentState's numeric value. The state's own
			// m_bLoadingData tells whether its background load is still running.
			WaitUntil(() => !(bool)s_clLoadingData.GetValue(((CBaseState[])s_clStates.GetValue(null))[(int)StateManager.CurrentState]));
		}

		// a box closes with an animation, the frames run it
		public static void Close(ControlPanel clPanel, ControlPanel.ECloseCode eCloseCode)
		{
			bool bClosed = false;
			// Subscribed before Close, so a close that completes at once is still seen.
			clPanel.OnClose += (s, e) => bClosed = true;
			clPanel.Close(eCloseCode);
			WaitUntil(() => bClosed);
		}
	}
}
