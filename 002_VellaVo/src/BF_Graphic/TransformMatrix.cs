using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BF_Graphic
{
    /// <summary>
    /// A transformmatrix instance stores the properties of scale, orientation and position in one 4x4 transform matrix. In opposite to changes the identity matrix, changes of each member of this class must be updated manually per call of calculate transform.
    /// </summary>
    public class TransformMatrix
    {
        public Matrix m_sTransform;
        /// <summary>
        /// Set to true if the transform matrix was recalculated in the last call of calculate transform.
        /// </summary>
        public bool m_bTransformChanged;
        /// <summary>
        /// Member is set to true if any member has changed.
        /// </summary>
        public bool m_bRecalcTransform;

        private Vector2 m_sOrigin;
        private Vector2 m_sScale;
        private float m_fRotation;
        private Vector2 m_sPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransformMatrix"/> class.
        /// </summary>
        public TransformMatrix()
        {
            m_sTransform = Matrix.Identity;
            m_bTransformChanged = false;
            m_bRecalcTransform = true;

            m_sOrigin = new Vector2(0, 0);
            m_sScale = new Vector2(1, 1);
            m_fRotation = 0.0f;
            m_sPosition = new Vector2(0, 0);
        }

        /// <summary>
        /// Gets or sets the origin member.
        /// </summary>
        public virtual Vector2 Origin
        {
            get { return m_sOrigin; }
            set
            {
                m_bRecalcTransform |= m_sOrigin != value;   // only if changed
                m_sOrigin = value;
            }
        }

        /// <summary>
        /// Gets or sets the orientation/scale member.
        /// </summary>
        public virtual Vector2 Scale
        {
            get { return m_sScale; }
            set
            {
                m_bRecalcTransform |= m_sScale != value;   // only if changed
                m_sScale = value;
            }
        }

        /// <summary>
        /// Gets or sets the rotation member.
        /// </summary>
        public virtual float Rotation
        {
            get { return m_fRotation; }
            set
            {
                m_bRecalcTransform |= m_fRotation != value;   // only if changed
                m_fRotation = value;
            }
        }

        /// <summary>
        /// Gets or sets the position member.
        /// </summary>
        public virtual Vector2 Position
        {
            get { return m_sPosition; }
            set
            {
                m_bRecalcTransform |= m_sPosition != value;   // only if changed
                m_sPosition = value;
            }
        }

        /// <summary>
        /// Calculates the transform matrix from the given properties.
        /// </summary>
        /// <param name="parentTransform">The parent transform which is applied after the own transform, or null.</param>
        public void CalculateTransform(TransformMatrix parentTransform)
        {
            // if transform changed
            bool bNeedRecalc = m_bRecalcTransform;
            if (parentTransform != null)
            {
                bNeedRecalc = bNeedRecalc || parentTransform.m_bTransformChanged;
            }

            if (bNeedRecalc == true)
            {
                //
                // calculate transform matrix
                //

                m_sTransform.M11 = Scale.X;
                m_sTransform.M12 = 0;
                m_sTransform.M13 = 0;
                m_sTransform.M14 = 0;
                m_sTransform.M21 = 0;
                m_sTransform.M22 = Scale.Y;
                m_sTransform.M23 = 0;
                m_sTransform.M24 = 0;
                m_sTransform.M31 = 0;
                m_sTransform.M32 = 0;
                m_sTransform.M33 = 1;
                m_sTransform.M34 = 0;
                m_sTransform.M41 = -Origin.X * Scale.X;
                m_sTransform.M42 = -Origin.Y * Scale.Y;
                m_sTransform.M43 = 0;
                m_sTransform.M44 = 1;

                if (Rotation != 0)
                {
                    float fSin = (float)Math.Sin(Rotation);
                    float fCos = (float)Math.Cos(Rotation);

                    m_sTransform.M11 = Scale.X * fCos;
                    m_sTransform.M12 = Scale.X * fSin;
                    m_sTransform.M21 = Scale.Y * -fSin;
                    m_sTransform.M22 = Scale.Y * fCos;

                    float fTmp = m_sTransform.M41;
                    m_sTransform.M41 = m_sTransform.M41 * fCos - m_sTransform.M42 * fSin;
                    m_sTransform.M42 = fTmp * fSin + m_sTransform.M42 * fCos;
                }

                m_sTransform.M41 += Position.X;
                m_sTransform.M42 += Position.Y;

                if (parentTransform != null)
                {
                    m_sTransform = m_sTransform * parentTransform.m_sTransform;
                }

                m_bRecalcTransform = false;
                m_bTransformChanged = true;
            }
            else
            {
                m_bTransformChanged = false;
            }
        }

    }
}
