/*
 * Prepares the GUI statics for the tests and feeds touches to panels. Init registers the test font
 * at scales 1 and 2, makes a white tile once and sets it as Image's color texture, sets up
 * Graphic, and sets the viewport to the GUI's native resolution before recomputing the scale
 * factors. Touch and Tap hand a single-touch collection to a panel's UpdateInput. TestPanel lets
 * each test supply its controls through a callback run from InitPanel.
 */
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using VellaVo.Tests.Support;

namespace VellaVo.Tests.Gui
{
    // What the game's start sets up for the GUI (MiramagiaGame.Initialize: GUI.Init, Graphic.Init, FontPool), at scale 1.
    // Call inside Gfx.Run: the GUI statics are shared.
    static class GuiSetup
    {
        public const int FONT = 900;    // FreeSans 12 at scale 1, FreeSans 24 at scale 2

        /// <summary>
        /// Made on the first Init and kept, so later calls to Init reuse the same texture.
        /// </summary>
        static TileTexture s_clWhite;

        public static FontID Font
        {
            get { return new FontID(FONT, 1.0f); }
        }

        public static void Init()
        {
            FontPool.Init(Gfx.Content);
            FontPool.AddFont(new FontID(FONT, 1.0f), "fonts/FreeSans012");
            FontPool.AddFont(new FontID(FONT, 2.0f), "fonts/FreeSans024");

            if (s_clWhite == null)
            {
                Texture2D clTexture = new Texture2D(Gfx.Device, 16, 16);
                Color[] asData = new Color[16 * 16];
                for (int i = 0; i < asData.Length; i++) asData[i] = Color.White;
                clTexture.SetData(asData);
                // The whole 16x16 white texture is a single tile; the red Image in GuiRenderTests
                // draws with it as Image.ColorTexture.
                s_clWhite = TileTexture.CreateTile1(clTexture, new Rectangle(0, 0, 16, 16));
            }
            Image.ColorTexture = s_clWhite;
            Graphic.Init(Gfx.Device);

            // A viewport of exactly the native resolution makes UpdateScaleFactors yield 1 in both
            // directions, the scale all the tests' rectangles assume.
            Gfx.Device.Viewport = new Viewport(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y);
            GUI.UpdateScaleFactors(Gfx.Device);
        }

        public static TileTexture White
        {
            get { return s_clWhite; }
        }

        public static void Touch(ControlPanel clPanel, TouchLocationState eState, int iX, int iY)
        {
            Control clHit = null;
            // One touch with id 1 in the given state; the hit control UpdateInput reports through
            // clHit is not used.
            clPanel.UpdateInput(new TouchCollection(new[] { new TouchLocation(1, eState, new Vector2(iX, iY)) }), ref clHit);
        }

        public static void Tap(ControlPanel clPanel, int iX, int iY)
        {
            // A tap is a press and a release at the same point; GuiInputTests shows that a release
            // elsewhere gives no click.
            Touch(clPanel, TouchLocationState.Pressed, iX, iY);
            Touch(clPanel, TouchLocationState.Released, iX, iY);
        }
    }

    // A panel as the screens build them: controls are added in InitPanel, Create scales them.
    class TestPanel : Panel
    {
        /// <summary>
        /// Run by InitPanel with this panel, so tests add their controls through Add.
        /// </summary>
        System.Action<TestPanel> m_delInit;

        public TestPanel(Panel clParent, System.Action<TestPanel> delInit, bool bModal = true)
            : base(Gfx.Content, clParent, bModal)
        {
            m_delInit = delInit;
        }

        protected override void InitPanel()
        {
            m_delInit(this);
        }

        public void Add(Control clControl)
        {
            // Opens the protected AddControl to the tests' callbacks.
            AddControl(clControl);
        }
    }
}
