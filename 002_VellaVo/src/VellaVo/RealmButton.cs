/*
 * Builds a realm selection button from a live query to a realm server. Init asks the given address
 * for realm info and, on success, stacks a world sphere, the realm name, a status text, a player
 * heading and two player-count rows in a vertical layout over the button background. UserDisplay
 * is a private row control showing a lamp icon, a label and a number. Both classes keep a child
 * layout matched to their own rectangle through their Rect setters and scale it alongside
 * themselves, so Init must finish before Rect is used or scaling is applied.
 */
using System;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using BF_GUI;
using BF_Graphic;

namespace VellaVo
{
    class RealmButton : Button
    {
        #region METHODS

        public string ServerAddress { get { return m_strServerAddress; } }
        public string ServerID { get { return m_strServerID; } }
        public string ServerName { get { return m_strServerName; } }

        /// <summary>
        /// Returns false and leaves the button unbuilt when the realm cannot be reached; in that
        /// case the server properties stay null and the button should not be used.
        /// </summary>
        public bool Init(string strServerAddress, int iNumber)
        {
            // Check if this realm is available
            string strOldServerAddress = ServerCall.RPC.ServerAddress;
            // The shared RPC address points at this realm only for the info query. It is set back
            // on both the failure and success paths, so later calls go to the previous server
            // again.
            ServerCall.RPC.ServerAddress = strServerAddress;
            // The query result is read straight after construction, with no separate send step
            // here.
            ServerCall.RealmInterface.get_realm_info clInfo = new ServerCall.RealmInterface.get_realm_info();
            if (clInfo.CallFailed)
            {
                ServerCall.RPC.ServerAddress = strOldServerAddress;
                return false;
            }
            ServerCall.RPC.ServerAddress = strOldServerAddress;

            m_sTextFont = new FontID(Fonts.EFont.FONT_KIMBERLEY_REGULAR_BLACK, 1.0f);
            m_sTextFontBold = new FontID(Fonts.EFont.FONT_KIMBERLEY_BOLD_BLACK, 1.0f);

            m_strServerAddress = strServerAddress;
            m_strServerID = clInfo.realm_short_name;
            m_strServerName = clInfo.realm_name;

            SetTexture(EVisualStates.VsInactive, TextureManager.GetRealmButtonBackground(EVisualStates.VsInactive));
            SetTexture(EVisualStates.VsActive, TextureManager.GetRealmButtonBackground(EVisualStates.VsActive));
            // The disabled state reuses the inactive background.
            SetTexture(EVisualStates.VsDisabled, TextureManager.GetRealmButtonBackground(EVisualStates.VsInactive));

            // The layout starts at 187 by 326 and is resized when Rect is assigned at the end of
            // Init.
            m_clMainLayout = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 187, 326);

            TileTexture clWorldSphere = TextureManager.GetRealmWorldSphere(iNumber);
            m_clImgWorldSphere = new Image(clWorldSphere, new Rectangle(0, 0, clWorldSphere.m_sRects[0].Width, clWorldSphere.m_sRects[0].Height));
            m_clMainLayout.AddCell(LinearLayout.CreateDefaultCell(m_clImgWorldSphere));

            m_clTbRealmName = new TextBox();
            m_clTbRealmName.Init(clInfo.realm_name, m_sTextFontBold,
                Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            m_clTbRealmName.FitSizeToContents();
            m_clMainLayout.AddCell(LinearLayout.CreateDefaultCell(m_clTbRealmName));

            // A status title of "-1" from the server is replaced with the fixed label "Status:".
            if (clInfo.server_status_title == "-1")
                clInfo.server_status_title = "Status:";

            m_clTbStatus = new TextBox();
            m_clTbStatus.Init(string.Format("{0}\n{1}", clInfo.server_status_title, clInfo.server_status_text), m_sTextFont,
                Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
            m_clTbStatus.FitSizeToContents();
            m_clMainLayout.AddCell(LinearLayout.CreateDefaultCell(m_clTbStatus));

            m_clTbPlayers = new TextBox();
            m_clTbPlayers.Init(Translations.GetString("IDS_PLAYER"), m_sTextFontBold,
                Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            m_clTbPlayers.FitSizeToContents();
            m_clMainLayout.AddCell(LinearLayout.CreateDefaultCell(m_clTbPlayers));

            // Both player rows are 80 pixels narrower than the first button texture; with a
            // 300-pixel texture, each row is 220 wide.
            m_clActivePlayers = new UserDisplay(TextureManager.GetRealmLampActive(),
                Translations.GetString("IDS_ACTIVE") + ":", clInfo.pingpong.activeUsers30Days, m_clTextures[0].Width - 80);
            m_clMainLayout.AddCell(LinearLayout.CreateDefaultCell(m_clActivePlayers));

            m_clOnlinePlayers = new UserDisplay(TextureManager.GetRealmLampOnline(),
                Translations.GetString("IDS_ONLINE") + ":", clInfo.users_online, m_clTextures[0].Width - 80);
            m_clMainLayout.AddCell(LinearLayout.CreateDefaultCell(m_clOnlinePlayers));

            // The layout is computed once here, so the sphere, texts and rows have sizes before
            // the button rectangle is set.
            m_clMainLayout.RecalcLayout();

            // The button keeps the layout's origin but takes the first texture's size. This
            // assignment must come after the layout exists, because the overridden setter forwards
            // to it and recalculates it.
            Rect = new Rectangle(m_clMainLayout.Rect.X, m_clMainLayout.Rect.Y, m_clTextures[0].Width, m_clTextures[0].Height);

            return true;
        }

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                // The layout gets exactly the button rectangle and is recalculated, so moving or
                // resizing the button repositions every child.
                base.Rect = value;
                m_clMainLayout.Rect = value;
                m_clMainLayout.RecalcLayout();
            }
        }

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle sRect = Rect;
            sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
            // Writing base.Rect directly avoids recalculating the layout from the scaled
            // rectangle; the layout scales itself instead. Rounding is away from zero, so 2.5
            // becomes 3.
            base.Rect = sRect;

            m_clMainLayout.ApplyScaleFactors(fScaleX, fScaleY);
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            // The layout is drawn after the button background, so the texts and icons sit on top.
            m_clMainLayout.Render(clSpriteBatch, sBlendColor);
        }

        #endregion
        #region UserDisplay class

        private class UserDisplay : Control
        {
            /// <summary>
            /// The row height is the tallest of the lamp, the label and the number; for example,
            /// heights of 24, 18 and 18 give 24. The caller supplies the width.
            /// </summary>
            public UserDisplay(BF_Graphic.TileTexture clTexture, string strIdentifier, int iNumber, int iWidth)
            {
                int iHeight = 0;
                m_sFreeSans10 = new BF_Graphic.FontID(Fonts.EFont.FONT_KIMBERLEY_REGULAR_BLACK, 1.0f);

                m_clLamp = new BF_GUI.Image(clTexture, new Rectangle(0, 0, clTexture.m_sRects[0].Width, clTexture.m_sRects[0].Height));
                if (m_clLamp.Rect.Height > iHeight) iHeight = m_clLamp.Rect.Height;

                m_clIdentifier = new TextBox();
                m_clIdentifier.Init(strIdentifier, m_sFreeSans10,
                    Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
                m_clIdentifier.FitSizeToContents();
                if (m_clIdentifier.Rect.Height > iHeight) iHeight = m_clIdentifier.Rect.Height;

                m_clNumber = new TextBox();
                // The count is formatted with group separators and no decimals in the current
                // culture; for example, 12345 becomes 12,345 where the separator is a comma.
                m_clNumber.Init(string.Format("{0:n0}", iNumber), m_sFreeSans10,
                    Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_RIGHT, false);
                m_clNumber.FitSizeToContents();
                if (m_clNumber.Rect.Height > iHeight) iHeight = m_clNumber.Rect.Height;

                m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, iWidth, iHeight);

                LinearLayout.SCell clCell;
                clCell = LinearLayout.CreateDefaultCell(m_clLamp);
                // The lamp cell gets weight -1 and the label and number cells 0.5 each. The label
                // is aligned left and the number right, so the two texts sit at opposite ends of
                // the row.
                clCell.m_fWeight = -1.0f;
                m_clLytMain.AddCell(clCell);

                clCell = LinearLayout.CreateDefaultCell(m_clIdentifier);
                clCell.m_fWeight = 0.5f;
                clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
                m_clLytMain.AddCell(clCell);

                clCell = LinearLayout.CreateDefaultCell(m_clNumber);
                clCell.m_fWeight = 0.5f;
                clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
                m_clLytMain.AddCell(clCell);

                m_clLytMain.RecalcLayout();

                // The control's own rectangle is taken from the computed layout, bypassing the
                // overridden setter so the layout is not recalculated a second time.
                base.Rect = m_clLytMain.Rect;
            }

            public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
            {
                base.Render(clSpriteBatch, sBlendColor);

                // Nothing of the row is drawn when it lies outside the current scissor rectangle.
                if (IsOutsideScissorRect())
                    return;

                m_clLytMain.Render(clSpriteBatch, sBlendColor);
            }

            public override void ApplyScaleFactors(float fScaleX, float fScaleY)
            {
                Rectangle sRect = Rect;
                sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
                sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
                sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
                sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
                base.Rect = sRect;

                m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
            }

            public override Rectangle Rect
            {
                get
                {
                    return base.Rect;
                }
                set
                {
                    // As in the button, the layout is kept equal to the row's rectangle and is
                    // recalculated on each assignment.
                    base.Rect = value;
                    m_clLytMain.Rect = value;
                    m_clLytMain.RecalcLayout();
                }
            }

            private Image m_clLamp;
            private TextBox m_clIdentifier;
            private TextBox m_clNumber;
            private LinearLayout m_clLytMain;

            private BF_Graphic.FontID m_sFreeSans10;
        }

        #endregion
        #region VARIABLES
        private BF_Graphic.FontID m_sTextFont;
        private BF_Graphic.FontID m_sTextFontBold;

        private Image m_clImgWorldSphere;
        private TextBox m_clTbRealmName;
        private TextBox m_clTbStatus;
        private TextBox m_clTbPlayers;
        private UserDisplay m_clActivePlayers;
        private UserDisplay m_clOnlinePlayers;

        private LinearLayout m_clMainLayout;

        private string m_strServerAddress;
        private string m_strServerID;
        private string m_strServerName;
        #endregion
    }
}
