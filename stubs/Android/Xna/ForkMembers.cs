// Stands in for the members the MonoGame-for-Android fork had and MonoGame DesktopGL 3.8.3 lacks, as C# 14 extension
// members: the game's activity, the Android game window's events and state, GLES version, raw colour mask, asset cache
// bypass, sprite batch device reset, real elapsed time and the DestAlpha blend state.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using OpenTK.Graphics;

namespace Microsoft.Xna.Framework
{
	public static class ForkMembers
	{
		// What the fork's Android game window (an Android view) carried.
		sealed class WindowState
		{
			public EventHandler<View.KeyEventArgs> KeyPress;
			public Action DeviceReset;
			public Action<int, int> DecorViewSizeChanged;
			public Action ReloadingAssetsFinished;
			public bool ResumeAfterDeviceReset;
			public readonly IBinder WindowToken = new Android.OS.Binder();
		}

		static readonly ConditionalWeakTable<GameWindow, WindowState> s_windows = new ConditionalWeakTable<GameWindow, WindowState>();
		static readonly ConditionalWeakTable<ContentManager, Dictionary<string, object>> s_bypassedAssets = new ConditionalWeakTable<ContentManager, Dictionary<string, object>>();
		static readonly PropertyInfo s_loadedAssets = typeof(ContentManager).GetProperty("LoadedAssets", BindingFlags.Instance | BindingFlags.NonPublic);
		static AndroidGameActivity s_activity;
		static BlendState s_destAlpha;

		[DllImport("libGL.so.1")]
		static extern void glColorMask(byte red, byte green, byte blue, byte alpha);

		extension(Game)
		{
			public static AndroidGameActivity Activity
			{
				get => s_activity;
				set => s_activity = value;
			}
		}

		extension(GameWindow window)
		{
			public EventHandler<View.KeyEventArgs> KeyPress
			{
				get => s_windows.GetOrCreateValue(window).KeyPress;
				set => s_windows.GetOrCreateValue(window).KeyPress = value;
			}

			public Action DeviceReset
			{
				get => s_windows.GetOrCreateValue(window).DeviceReset;
				set => s_windows.GetOrCreateValue(window).DeviceReset = value;
			}

			public Action<int, int> DecorViewSizeChanged
			{
				get => s_windows.GetOrCreateValue(window).DecorViewSizeChanged;
				set => s_windows.GetOrCreateValue(window).DecorViewSizeChanged = value;
			}

			public Action ReloadingAssetsFinished
			{
				get => s_windows.GetOrCreateValue(window).ReloadingAssetsFinished;
				set => s_windows.GetOrCreateValue(window).ReloadingAssetsFinished = value;
			}

			// True while the game resumes after a lost graphics context and reloads its assets (set by the host).
			public bool ResumeAfterDeviceReset
			{
				get => s_windows.GetOrCreateValue(window).ResumeAfterDeviceReset;
				set => s_windows.GetOrCreateValue(window).ResumeAfterDeviceReset = value;
			}

			public IBinder WindowToken => s_windows.GetOrCreateValue(window).WindowToken;
		}

		extension(GraphicsDevice device)
		{
			// DesktopGL renders through OpenGL 2+ with shaders, the desktop counterpart of GLES 2.0.
			public static GLContextVersion OpenGLESVersion => GLContextVersion.Gles2_0;

			// The fork's raw glColorMask: it stays in force across blend states, because MonoGame only sets the GL colour
			// mask again when a blend state's ColorWriteChannels change, and all the game's blend states write all channels.
			public void ColorMask(bool r, bool g, bool b, bool a)
			{
				glColorMask(r ? (byte)1 : (byte)0, g ? (byte)1 : (byte)0, b ? (byte)1 : (byte)0, a ? (byte)1 : (byte)0);
			}
		}

		extension(ContentManager content)
		{
			// While true, Load reads assets afresh instead of answering from the cache; afterwards the earlier cache
			// entries that were not loaded again come back.
			public bool DisableAssetCacheLookup
			{
				set
				{
					Dictionary<string, object> loaded = (Dictionary<string, object>)s_loadedAssets.GetValue(content);
					if (value)
					{
						if (s_bypassedAssets.TryGetValue(content, out _))
							return;
						s_bypassedAssets.Add(content, new Dictionary<string, object>(loaded));
						loaded.Clear();
					}
					else if (s_bypassedAssets.TryGetValue(content, out Dictionary<string, object> bypassed))
					{
						s_bypassedAssets.Remove(content);
						foreach (KeyValuePair<string, object> asset in bypassed)
							loaded.TryAdd(asset.Key, asset.Value);
					}
				}
			}
		}

		extension(SpriteBatch spriteBatch)
		{
			// The fork rebuilt the batch's GL objects after a lost context; DesktopGL keeps them across a device reset.
			public void OnDeviceReset()
			{
			}
		}

		extension(GameTime gameTime)
		{
			// XNA 4 / MonoGame fold the real elapsed time into ElapsedGameTime.
			public TimeSpan ElapsedRealTime => gameTime.ElapsedGameTime;
		}

		extension(BlendState)
		{
			// Source times destination alpha, nothing of the destination kept: with only alpha written, the destination
			// alpha is multiplied by the drawn alpha (masks and scratch-offs).
			public static BlendState DestAlpha => s_destAlpha ??= new BlendState
			{
				Name = "BlendState.DestAlpha",
				ColorSourceBlend = Blend.DestinationAlpha,
				AlphaSourceBlend = Blend.DestinationAlpha,
				ColorDestinationBlend = Blend.Zero,
				AlphaDestinationBlend = Blend.Zero,
			};
		}
	}
}
