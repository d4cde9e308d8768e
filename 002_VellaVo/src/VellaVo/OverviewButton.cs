/*
 * A button tied to one overview menu entry: it keeps that entry for the Type property and takes
 * its inactive and active textures from the texture manager for that entry.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using BF_GUI;
using BF_Graphic;
using static VellaVo.Enums;

namespace VellaVo
{
    class OverviewButton : Button
    {
        #region METHODS
        public Buttons Type { get { return m_eType; } }

        public OverviewButton(Buttons eType)
        {
            m_eType = eType;

            SetTexture(EVisualStates.VsInactive, TextureManager.GetOverviewMenuButtonTexture(m_eType, EVisualStates.VsInactive));
            SetTexture(EVisualStates.VsActive, TextureManager.GetOverviewMenuButtonTexture(m_eType, EVisualStates.VsActive));
        }
        #endregion

        #region VARIABLES
        Buttons m_eType;
        #endregion
    }
}
