/*
 * Defines a panel subclass that passes its content manager and parent to the base Panel
 * constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using BF_GUI;


namespace VellaVo {
    class TestScreen : Panel {
        public TestScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent) {

        }

        /// <summary>
        /// Overrides the panel initialization hook but adds no setup of its own.
        /// </summary>
        protected override void InitPanel() {

        }
    }
}
