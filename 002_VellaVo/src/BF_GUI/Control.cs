using System;
using System.Collections.Generic;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace BF_GUI
{
    /// <summary>
    /// Base of all controls: a rectangle in the space of the nearest parent transform,
    /// child controls, visibility and hit testing.
    /// </summary>
    class Control
    {
        protected Control m_parent;
        protected List<Control> m_children;
        protected bool m_bVisible;
        protected Rectangle m_sRect;

        // Transform of the nearest parent Transform (the space m_sRect lives in)
        protected TransformMatrix m_clParentTransform;

        // Own transform, only Transform controls have one
        protected TransformMatrix m_clTransform;

        private bool m_bHitable;
        private bool m_bAllowDragAndDrop;
        private bool m_bForceUniformScale;

        public Control()
        {
            m_parent = null;
            m_children = new List<Control>();
            m_bVisible = true;
            m_sRect = Rectangle.Empty;
            m_bHitable = true;
        }

        public virtual Rectangle Rect
        {
            get { return m_sRect; }
            set { m_sRect = value; }
        }

        public virtual Point Location
        {
            get { return m_sRect.Location; }
            set { m_sRect.Location = value; }
        }

        public int Width
        {
            get { return m_sRect.Width; }
        }

        public int Height
        {
            get { return m_sRect.Height; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public bool Hitable
        {
            get { return m_bHitable; }
            set { m_bHitable = value; }
        }

        public bool AllowDragAndDrop
        {
            get { return m_bAllowDragAndDrop; }
            set { m_bAllowDragAndDrop = value; }
        }

        /// <summary>
        /// Scales width and height with the smaller scale factor (keeps the aspect ratio).
        /// </summary>
        public bool ForceUniformScale
        {
            get { return m_bForceUniformScale; }
            set { m_bForceUniformScale = value; }
        }

        public int ChildCount
        {
            get { return m_children.Count; }
        }

        public TransformMatrix Transform
        {
            get { return m_clTransform; }
        }

        public virtual void AddChild(Control clChild)
        {
            clChild.m_parent = this;
            clChild.SetParentTransform(m_clTransform != null ? m_clTransform : m_clParentTransform);
            m_children.Add(clChild);
        }

        public void RemoveChild(Control clChild)
        {
            if (m_children.Remove(clChild))
            {
                clChild.m_parent = null;
            }
        }

        public virtual void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].ApplyScaleFactors(fScaleX, fScaleY);
            }

            float fScaleWidth = fScaleX;
            float fScaleHeight = fScaleY;
            if (m_bForceUniformScale)
            {
                fScaleWidth = Math.Min(fScaleX, fScaleY);
                fScaleHeight = fScaleWidth;
            }

            Rectangle sRect = m_sRect;
            sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round(sRect.Width * fScaleWidth, MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round(sRect.Height * fScaleHeight, MidpointRounding.AwayFromZero);
            Rect = sRect;
        }

        public virtual void BeginRender(SpriteBatch clSpriteBatch)
        {
            if (m_parent != null)
            {
                m_parent.BeginRender(clSpriteBatch);
            }
        }

        public virtual void EndRender(SpriteBatch clSpriteBatch)
        {
            if (m_parent != null)
            {
                m_parent.EndRender(clSpriteBatch);
            }
        }

        public virtual void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
        }

        public virtual void Update(float fElapsedTime)
        {
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].Update(fElapsedTime);
            }
        }

        /// <summary>
        /// Finds the control under the first touch (if no control was hit yet) and passes the touches on to the children.
        /// </summary>
        public virtual void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
        {
            if (clHitCtrl == null && clCurTouchState.Count > 0)
            {
                FindHitControl(ref clHitCtrl, clCurTouchState[0].Position);
            }

            List<Control> listChildren = new List<Control>(m_children);
            foreach (Control clChild in listChildren)
            {
                clChild.UpdateInput(clCurTouchState, ref clHitCtrl);
            }
        }

        /// <summary>
        /// Sets clHit to this control if the screen position lies inside it.
        /// </summary>
        public void HitTest(ref Control clHit, Vector2 sPos)
        {
            if (m_bVisible == false || m_bHitable == false)
            {
                return;
            }

            // A Transform's rectangle lives in its own space, all others in their parent's
            TransformMatrix clSpace = (m_clTransform != null) ? m_clTransform : m_clParentTransform;
            if (clSpace != null)
            {
                sPos = Vector2.Transform(sPos, Matrix.Invert(clSpace.m_sTransform));
            }

            if (m_sRect.Contains(sPos))
            {
                clHit = this;
            }
        }

        /// <summary>
        /// Is the control completely outside of the active scissor rectangle?
        /// </summary>
        public bool IsOutsideScissorRect()
        {
            if (Graphic.ScissorRectEnabled == false)
            {
                return false;
            }

            Rectangle sScreenRect = m_sRect;
            if (m_clParentTransform != null)
            {
                Vector2 sTopLeft = Vector2.Transform(new Vector2(m_sRect.Left, m_sRect.Top), m_clParentTransform.m_sTransform);
                Vector2 sBottomRight = Vector2.Transform(new Vector2(m_sRect.Right, m_sRect.Bottom), m_clParentTransform.m_sTransform);
                sScreenRect = new Rectangle((int)sTopLeft.X, (int)sTopLeft.Y, (int)(sBottomRight.X - sTopLeft.X), (int)(sBottomRight.Y - sTopLeft.Y));
            }

            return Graphic.ScissorRect.Intersects(sScreenRect) == false;
        }

        // private functions

        private void FindHitControl(ref Control clHit, Vector2 sPos)
        {
            if (m_bVisible == false)
            {
                return;
            }

            // children are drawn over their parent, so a hit child wins; a slide selection hit-tests itself for its
            // gestures and passes taps on to its centred entry only, so only its entries are hit targets
            if ((this is SlideSelection) == false)
            {
                HitTest(ref clHit, sPos);
            }
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].FindHitControl(ref clHit, sPos);
            }
        }

        private void SetParentTransform(TransformMatrix clParentTransform)
        {
            m_clParentTransform = clParentTransform;

            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].SetParentTransform(m_clTransform != null ? m_clTransform : clParentTransform);
            }
        }
    }
}
