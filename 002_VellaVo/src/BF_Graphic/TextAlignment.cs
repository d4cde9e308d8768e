/*
 * Horizontal and vertical text alignment options passed to text box initialisation.
 */
namespace BF_Graphic
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    internal enum ETextAlignmentH
    {
        ALIGN_LEFT,
        ALIGN_CENTERED,
        ALIGN_RIGHT
    };

    internal enum ETextAlignmentV
    {
        ALIGN_TOP,
        ALIGN_CENTERED,
        ALIGN_BOTTOM
    };
}
