using BF_GUI;
using Microsoft.Xna.Framework.Content;

namespace VellaVo
{
    /// <summary>
    /// Screen with the Miramagia credits
    /// </summary>
    class CreditsScreen : MessageBox
    {
        /// <summary>
        /// Credits screen
        /// </summary>
        /// <param name="clContent">ContentManager for the engine</param>
        /// <param name="clParent">Base Panel</param>
        public CreditsScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_CREDITS"))
        {
            // The title goes to the base constructor. The body text, the info type and the single
            // OK button are set here afterwards.
            Setup(Translations.GetString("IDS_CREDITS_TEXT"), EType.TYPE_INFO, EButtons.BUTTONS_OK);
        }
    }
}
