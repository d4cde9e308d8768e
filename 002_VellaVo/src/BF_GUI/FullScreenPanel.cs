using Microsoft.Xna.Framework.Content;

namespace BF_GUI {
    // A panel covering the whole screen (title screen, overview), modal for the panels below it.
    internal class FullScreenPanel : Panel {
        /// <summary>
        /// Always passes true as the third Panel argument.
        /// </summary>
        public FullScreenPanel(ContentManager clContent, Panel clParent) : base(clContent, clParent, true) {
        }
    }
}
