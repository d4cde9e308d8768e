/*
 * Draws its child controls through a scissor rectangle taken from the parent's transform. Render
 * ends the parent's sprite batch, sets and enables the scissor, draws the children in a batch of
 * its own, then turns scissoring off and restarts the parent's batch. BeginRender and EndRender
 * open and close a batch with the same transform, so a child that forwards these calls to its
 * parent restarts the clipped batch.
 */
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BF_GUI
{
    class ClipRect : Control 
    {

        public ClipRect() : base()
        {
            // only clips its children: they can be hit, the rectangle itself takes no touches
            Hitable = false;
        }

        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
            // Passes the device's current rasterizer state; null would make SpriteBatch fall back
            // to its default state.
            clSpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, clSpriteBatch.GraphicsDevice.RasterizerState, null, m_clParentTransform.m_sTransform);
        }

        public override void EndRender(SpriteBatch clSpriteBatch)
        {
            clSpriteBatch.End();
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);
            if (Visible == false)
            {
                return;
            }

            // service end event
            if (m_parent != null)
            {
                // The parent's batch must end before the scissor changes: in deferred mode its
                // queued sprites are drawn on End and would otherwise be clipped too.
                m_parent.EndRender(clSpriteBatch);
            }

            // client begin event
            SetClippingRect();
            BF_Graphic.Graphic.EnableScissorRect(true);

            clSpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, clSpriteBatch.GraphicsDevice.RasterizerState, null, m_clParentTransform.m_sTransform);

            // render contexts
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].Render(clSpriteBatch, sBlendColor);
            }

            // client end event
            clSpriteBatch.End();
            BF_Graphic.Graphic.EnableScissorRect(false);

            // service begin event
            if (m_parent != null)
            {
                m_parent.BeginRender(clSpriteBatch);
            }

        }

        // private functions

        private void SetClippingRect()
        {
            // Maps the local rectangle to screen space as (X - origin) * scale + position, without
            // rotation. Example: X 10, origin 0, scale 2, position 100 gives X 120, and width 50
            // becomes 100. The int casts drop fractions.
            Vector2 sClipRectOrigin = m_clParentTransform.Origin;
            Vector2 sClipRectPosition = m_clParentTransform.Position;
            Vector2 sClipRectScale = m_clParentTransform.Scale;

            float fX = m_sRect.X;
            float fY = m_sRect.Y;
            float fWidth = m_sRect.Width;
            float fHeight = m_sRect.Height;

            // origin
            fX -= sClipRectOrigin.X;
            fY -= sClipRectOrigin.Y;

            // scale
            fWidth *= sClipRectScale.X;
            fHeight *= sClipRectScale.Y;

            // scale on position
            fX *= sClipRectScale.X;
            fY *= sClipRectScale.Y;

            // position
            fX += sClipRectPosition.X;
            fY += sClipRectPosition.Y;

            // set clip rect
            BF_Graphic.Graphic.ScissorRect = new Rectangle((int)fX, (int)fY, (int)fWidth, (int)fHeight);
        }

    }
}
