using System.Collections.Generic;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BF_GUI
{
    /// <summary>
    /// Node that places its children with a transform matrix (origin, position, scale, rotation),
    /// animates it with tracked animations and blends the children's colors.
    /// </summary>
    class Transform : Control
    {
        private List<TrackedAnimation> m_listTracks;
        private Color m_sBlendColor;

        public Transform()
            : base()
        {
            m_clTransform = new TransformMatrix();
            m_listTracks = new List<TrackedAnimation>();
            m_sBlendColor = Color.White;

            // only the children can be hit
            Hitable = false;
        }

        public Vector2 Origin
        {
            get { return m_clTransform.Origin; }
            set { m_clTransform.Origin = value; }
        }

        public Vector2 Position
        {
            get { return m_clTransform.Position; }
            set { m_clTransform.Position = value; }
        }

        public Vector2 Scale
        {
            get { return m_clTransform.Scale; }
            set { m_clTransform.Scale = value; }
        }

        public Color BlendColor
        {
            get { return m_sBlendColor; }
            set { m_sBlendColor = value; }
        }

        /// <summary>
        /// Makes this transform relative to the given one (e.g. a sub panel to its parent panel).
        /// </summary>
        public void AddParentTransform(Transform clParent)
        {
            m_clParentTransform = clParent.Transform;
        }

        public void AddTrack(TrackedAnimation clTrack)
        {
            m_listTracks.Add(clTrack);
        }

        /// <summary>
        /// Starts the track with the index given by the order of AddTrack calls.
        /// </summary>
        public void StartTrack(int iTrackIndex)
        {
            m_listTracks[iTrackIndex].Start(m_clTransform, ref m_sBlendColor);
        }

        public Control GetChild(int iIndex)
        {
            return m_children[iIndex];
        }

        public override void Update(float fElapsedTime)
        {
            for (int i = 0; i < m_listTracks.Count; i++)
            {
                m_listTracks[i].Update(m_clTransform, ref m_sBlendColor, fElapsedTime);
            }

            m_clTransform.CalculateTransform(m_clParentTransform);

            base.Update(fElapsedTime);
        }

        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
            // keep the rasterizer state (scissor test) of the device
            clSpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, clSpriteBatch.GraphicsDevice.RasterizerState, null, m_clTransform.m_sTransform);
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

            Color sColor = new Color(m_sBlendColor.ToVector4() * sBlendColor.ToVector4());

            // service end event
            if (m_parent != null)
            {
                m_parent.EndRender(clSpriteBatch);
            }

            BeginRender(clSpriteBatch);

            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].Render(clSpriteBatch, sColor);
            }

            EndRender(clSpriteBatch);

            // service begin event
            if (m_parent != null)
            {
                m_parent.BeginRender(clSpriteBatch);
            }
        }
    }
}
