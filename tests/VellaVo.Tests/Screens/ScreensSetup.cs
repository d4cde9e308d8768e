using System.Collections.Generic;
using Android.App;
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Gui;
using VellaVo.Tests.Support;

namespace VellaVo.Tests.Screens
{
	// What the game's start sets up for its screens (MiramagiaGame.Initialize: GUI, fonts, textures, settings), a fresh
	// stand-in game server, and a finger for the screens. Call inside Gfx.Run, in the "RPC" collection.
	static class ScreensSetup
	{
		public static GameServer.Player Init()
		{
			GuiSetup.Init();
			GUI.Init(Gfx.Device, null, null, SoftInputPreview.ShowSoftInputPreview);
			// Every game font from GAME_10 to MIRAGIE gets the one test font, at scale 1.
			for (int i = Font.GAME_10; i <= Font.MIRAGIE; i++)
			{
				FontPool.AddFont(new FontID(i, 1.0f), "fonts/FreeSans012");
			}
			TextureManager.Init(Gfx.Content);
			GameStates.StateManager.m_clContent = Gfx.Content;
			Game.Activity = new GameActivity();
			RenvarioManager.Init((GameActivity)Game.Activity, false);
			GameSettings.Init(Game.Activity);
			// Cleared after Init, so each test starts as a fresh install.
			GameSettings.Clear();
			return GameServerSetup.Fresh();
		}

		// What CUser.CollectAllRealms gets from the fixed realm hosts, here asked of the stand-in on its test port.
		public static void LoadRealms(params string[] arRegions)
		{
			ServerCall.RealmInterface.get_all_realms clRealms = new ServerCall.RealmInterface.get_all_realms();
			// The keys are copied first, so the loop does not remove from what it enumerates.
			foreach (string strRegion in new List<string>(clRealms.realms.Keys))
			{
				if (System.Array.IndexOf(arRegions, strRegion) < 0)
				{
					clRealms.realms.Remove(strRegion);
				}
			}
			// Sets the private field by its name. If the field is renamed, GetField returns null
			// and this line throws.
			typeof(CUser).GetField("m_clAllRealms", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(CUser.Instance, clRealms);
		}

		// lets the opening (or closing) animation of a screen and its sub panels run to the end
		public static void Open(ControlPanel clPanel)
		{
			// 8 steps of 0.25 make 2 seconds of animation.
			for (int i = 0; i < 8; i++)
			{
				clPanel.Update(0.25f);
			}
		}

		// the controls of a panel, as its layouts hold them
		public static List<T> Find<T>(ControlPanel clPanel) where T : Control
		{
			List<T> lstFound = new List<T>();
			// Controls come parent first, depth first, in child and entry order. Tests pick by
			// index in this list.
			Collect(clPanel.MasterTransform, lstFound);
			return lstFound;
		}

		static void Collect<T>(Control clControl, List<T> lstFound) where T : Control
		{
			if (clControl is T)
			{
				lstFound.Add((T)clControl);
			}
			// Each control is searched as only the first of these kinds that matches.
			if (clControl is Transform clTransform)
			{
				for (int i = 0; i < clTransform.ChildCount; i++) Collect(clTransform.GetChild(i), lstFound);
			}
			else if (clControl is SlideSelection clSlide)
			{
				for (int i = 0; i < clSlide.GetEntryCount(); i++) Collect(clSlide.GetEntryCtrl(i), lstFound);
			}
			else if (clControl is LinearLayout clLayout)
			{
				// Cells are read until GetCell returns null.
				for (int i = 0; clLayout.GetCell(i) != null; i++) Collect(clLayout.GetCell(i).Value.m_clControl, lstFound);
			}
		}

		// taps the middle of the screen area where the control takes touches
		public static void Tap(ControlPanel clPanel, Control clControl)
		{
			Rectangle sArea = Rectangle.Empty;
			// Tries every second pixel of the native screen. The tap goes to the centre of the
			// bounding box of the hits.
			for (int iY = 0; iY < GUI.NATIVE_RESOLUTION_Y; iY += 2)
			{
				for (int iX = 0; iX < GUI.NATIVE_RESOLUTION_X; iX += 2)
				{
					Control clHit = null;
					clControl.HitTest(ref clHit, new Vector2(iX, iY));
					if (clHit == clControl)
					{
						sArea = sArea.IsEmpty ? new Rectangle(iX, iY, 1, 1) : Rectangle.Union(sArea, new Rectangle(iX, iY, 1, 1));
					}
				}
			}
			Xunit.Assert.False(sArea.IsEmpty, "the control is not on the screen");
			GuiSetup.Tap(clPanel, sArea.Center.X, sArea.Center.Y);
		}

		// types into the input dialog the soft-input helper opened and confirms it
		public static void Type(string strText)
		{
			// The text field is the first child of the dialog's view.
			AlertDialog clDialog = AlertDialog.LastShown;
			((Android.Widget.EditText)((Android.Views.ViewGroup)clDialog.View).Children[0]).Text = strText;
			clDialog.Click(Android.Content.DialogButtonType.Positive);
		}
	}
}
