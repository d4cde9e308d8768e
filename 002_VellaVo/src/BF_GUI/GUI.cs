/*
 * Static setup for the GUI layer: it scales a native 480x320 layout to the real viewport and keeps
 * a shared 1x1 white texture for flat-colour images. It also sizes the activity indicator and
 * holds the Android input method manager and window token used to toggle the soft keyboard. Init
 * must run before the members that use the texture, the keyboard or the preview delegate, because
 * they read state that Init stores.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Android.OS;
using Android.Views.InputMethods;

using BF_Graphic;

namespace BF_GUI {
    class GUI {
        public const int NATIVE_RESOLUTION_X = 480;
        public const int NATIVE_RESOLUTION_Y = 320;

        public const int ACTIVITY_INDICATOR_TOTAL_RADIUS = 23;
        public const int ACTIVITY_INDICATOR_CIRCLE_RADIUS = 6;

        public delegate void ShowSoftInputPreview(Panel clPanel, EditBox clEbFocus);
        static ShowSoftInputPreview m_delShowSoftInputPreview = null;

        static InputMethodManager m_clInputMethodManager;
        static IBinder m_clWindowToken;
        
        static float m_fScaleX      = 1.0f;
        static float m_fScaleY      = 1.0f;
        static int m_iResolutionX   = NATIVE_RESOLUTION_X;
        static int m_iResolutionY   = NATIVE_RESOLUTION_Y;

        public static float ScaleX {
            get {
                return (m_fScaleX);
            }
        }

        public static float ScaleY {
            get {
                return (m_fScaleY);
            }
        }

        public static int ResolutionX {
            get {
                return (m_iResolutionX);
            }
        }

        public static int ResolutionY {
            get {
                return (m_iResolutionY);
            }
        }

        public static void Init(GraphicsDevice clGraphicsDevice, InputMethodManager clInputMethodManager, IBinder clWindowToken, ShowSoftInputPreview delShowSoftInputPreview) {

            Texture2D tex = new Texture2D(clGraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            tex.SetData(new Color[] {Color.White });
            Image.ColorTexture = TileTexture.CreateTile1(tex, new Rectangle(0, 0, 1, 1));

            // Scale factors are computed before the activity indicator is sized, because its radii
            // depend on them.
            UpdateScaleFactors(clGraphicsDevice);

            // Both radii use the smaller of the two scales; at 1920x1080, ScaleX is 4.0 and ScaleY
            // is 3.375, giving radii of (int)77.625 = 77 and (int)20.25 = 20.
            float fMinScale = Math.Min(GUI.ScaleX, GUI.ScaleY);
            ActivityIndicator.Init((int)(fMinScale * ACTIVITY_INDICATOR_TOTAL_RADIUS), (int)(fMinScale * ACTIVITY_INDICATOR_CIRCLE_RADIUS));

            m_clInputMethodManager = clInputMethodManager;
            m_clWindowToken = clWindowToken;
            m_delShowSoftInputPreview = delShowSoftInputPreview;
        }

        public static void Release() {
            Image.ColorTexture.m_clTextures[0].Dispose();
        }

        /// <summary>
        /// Writes the white pixel back into the shared texture and lets the activity indicator
        /// rebuild after the graphics device is reset.
        /// </summary>
        public static void OnDeviceReset() {
            RestoreColorTexture();
            ActivityIndicator.OnDeviceReset();
        }

        /// <summary>
        /// Resolution is the viewport size, and each scale is that size divided by the native one,
        /// so a 960x640 viewport gives 2.0 on both axes; call this again when the viewport changes.
        /// </summary>
        public static void UpdateScaleFactors(GraphicsDevice clGraphicsDevice) {
            Viewport sViewport = clGraphicsDevice.Viewport;

            m_iResolutionX = sViewport.Width;
            m_iResolutionY = sViewport.Height;

            m_fScaleX = sViewport.Width / (float)NATIVE_RESOLUTION_X;
            m_fScaleY = sViewport.Height / (float)NATIVE_RESOLUTION_Y;
        }

        public static void ApplyScaleFactors(Control clControl, bool bNoResizeOnGrow = false) {
            clControl.ApplyScaleFactors(ScaleX, ScaleY);
        }

        /// <summary>
        /// Toggles rather than shows, so calling it while the keyboard is open hides it.
        /// </summary>
        public static void ToggleSoftKeyboard() {
            m_clInputMethodManager.ToggleSoftInputFromWindow(m_clWindowToken, ShowSoftInputFlags.None, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Does nothing when Init was given no preview delegate.
        /// </summary>
        public static void CallSoftInputPreview(Panel clPanel, EditBox clEbFocus) {
            if(m_delShowSoftInputPreview != null) {
                m_delShowSoftInputPreview(clPanel, clEbFocus);
            }
        }

        static void RestoreColorTexture() {
            Image.ColorTexture.m_clTextures[0].SetData(new Color[] { Color.White });
        }

    }
}
