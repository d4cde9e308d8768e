/*
 * A Button whose face is a vertical LinearLayout stacking a title, a half-scale realm sphere
 * image, a one-pixel black divider and a description. All three states share the screen background
 * texture; only the inactive state is dimmed to 75 percent. Init must run before ApplyScaleFactors
 * or FitSizeToContents, since both use the layout without a null check. Set then fills the texts
 * and re-measures them. Rect and Location changes are forwarded to the layout so it stays aligned
 * with the button.
 */
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace VellaVo
{
	class FastLoginInfoButton : Button
	{
		#region Consts
		private const float IMAGE_SCALE = 0.5f;
		#endregion // Consts

		#region Members
		private LinearLayout m_clLytMain;
		private TextBox m_clTbTitle;
		private Image m_clImgRealm;
		private Image m_clImgDivider;
		private TextBox m_clTbDescription;
		#endregion // Members

		#region Methods
		public FastLoginInfoButton()
		{
			SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetScreenBackground());
			SetTexture(Button.EVisualStates.VsActive, TextureManager.GetScreenBackground());
			SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetScreenBackground());
			SetColor(Button.EVisualStates.VsInactive, Color.White * 0.75f);
			SetColor(Button.EVisualStates.VsActive, Color.White);
			SetColor(Button.EVisualStates.VsDisabled, Color.White);
		}

		public override Microsoft.Xna.Framework.Rectangle Rect
		{
			get
			{
				return base.Rect;
			}
			set
			{
				base.Rect = value;
				// The layout is null until Init runs, so the forward is skipped before then.
				if (m_clLytMain != null)
				{
					m_clLytMain.Rect = value;
				}
			}
		}

		public override Microsoft.Xna.Framework.Point Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
				if (m_clLytMain != null)
				{
					m_clLytMain.Location = value;
				}
			}
		}

		/// <summary>
		/// Scales only this button's own rect and its layout; each value is rounded away from zero,
		/// so an X of 15 at scale 1.5 gives 22.5 and becomes 23.
		/// </summary>
		public override void ApplyScaleFactors(float fScaleX, float fScaleY)
		{
			Rectangle sRect = base.Rect;
			sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
			sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
			sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
			sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
			base.Rect = sRect;
			m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
		}

		public void Init()
		{
			BF_Graphic.FontID fidTitle = new BF_Graphic.FontID(Font.GAME_10_BOLD, 1.0f);
			BF_Graphic.FontID fidDescription = new BF_Graphic.FontID(Font.GAME_10, 1.0f);

			// The layout starts with the button's current size, and both text boxes fit their
			// height to that width. The button's rect should therefore be set before Init.
			m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, base.Rect.Width, base.Rect.Height);
			// Every child, the layout included, is marked non-hitable, which leaves only the
			// button itself hitable.
			m_clLytMain.Hitable = false;

			// title
			m_clTbTitle = new TextBox();
			m_clTbTitle.Init("", fidTitle, Color.Black, Color.Transparent, 10, 10, 10, 2, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbTitle.FitHeightToContents(base.Rect.Width);
			m_clTbTitle.Hitable = false;
			m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clTbTitle));

			// realm picture
			m_clImgRealm = new Image();
			BF_Graphic.TileTexture clRealmTexture = TextureManager.GetRealmWorldSphere(GameSettings.GetServerNumber());
			m_clImgRealm.SetTexture(clRealmTexture);
			// The realm image is shown at IMAGE_SCALE of its texture size; for example, a 200 by
			// 120 texture becomes 100 by 60.
			m_clImgRealm.Rect = new Rectangle(0, 0, (int)(clRealmTexture.Width * IMAGE_SCALE), (int)(clRealmTexture.Height * IMAGE_SCALE));
			m_clImgRealm.Hitable = false;
			m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clImgRealm));

			// description
			m_clTbDescription = new TextBox();
			m_clTbDescription.Init("", fidDescription, Color.Black, Color.Transparent, 10, 0, 10, 10, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbDescription.FitHeightToContents(base.Rect.Width);
			m_clTbDescription.Hitable = false;

			// divider
			m_clImgDivider = new Image();
			// No texture is set; the divider is a plain rectangle drawn in its Color, black, one
			// pixel high and flagged IgnoreScaleY.
			m_clImgDivider.SetTexture(null);
			m_clImgDivider.Color = Color.Black;
			m_clImgDivider.Rect = new Rectangle(0, 0, m_clTbDescription.Width, 1);
			m_clImgDivider.Hitable = false;
			m_clImgDivider.IgnoreScaleY = true;
			LinearLayout.SCell sDividerCell = LinearLayout.CreateDefaultCell(m_clImgDivider);
			sDividerCell.m_iBorderTop = 4;
			sDividerCell.m_iBorderBottom = 2;

			// The divider cell is added before the description cell, so the stacking order is
			// title, realm, divider, description.
			m_clLytMain.AddCell(sDividerCell);
			m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clTbDescription));

			AddChild(m_clLytMain);
			// Resolves to the override below, which sizes the layout and then copies its rect onto
			// the button.
			FitSizeToContents();
		}

		public void Set(string strTitle, string strDescription)
		{
			Rectangle sTitleRect = m_clTbTitle.Rect;
			// Each text box is first widened to the full scaled screen size so FitSizeToContents
			// measures the new text against the largest area before shrinking to it.
			sTitleRect.Width = (int)(BF_GUI.GUI.NATIVE_RESOLUTION_X * BF_GUI.GUI.ScaleX);
			sTitleRect.Height = (int)(BF_GUI.GUI.NATIVE_RESOLUTION_Y * BF_GUI.GUI.ScaleY);
			m_clTbTitle.Rect = sTitleRect;
			m_clTbTitle.Text = strTitle;

			m_clTbTitle.FitSizeToContents();

			Rectangle sDesciptionRect = m_clTbDescription.Rect;
			sDesciptionRect.Width = (int)(BF_GUI.GUI.NATIVE_RESOLUTION_X * BF_GUI.GUI.ScaleX);
			sDesciptionRect.Height = (int)(BF_GUI.GUI.NATIVE_RESOLUTION_Y * BF_GUI.GUI.ScaleY);
			m_clTbDescription.Rect = sDesciptionRect;
			m_clTbDescription.Text = strDescription;
			m_clTbDescription.FitSizeToContents();

			Rectangle sDividerRect = m_clImgDivider.Rect;
			// The divider ends up 20 pixels narrower than the description, so a 300 wide
			// description gives a 280 wide divider.
			sDividerRect.Width = m_clTbDescription.Width - 20;
			m_clImgDivider.Rect = sDividerRect;
		}
		#endregion // Methods

		#region Base Overrides
		public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
		{
			// The base draws the button background, and the children are then drawn on top with
			// the same blend color, only while the button is visible.
			base.Render(clSpriteBatch, sBlendColor);

			if (m_bVisible == true)
			{
				for (int i = 0; i < m_children.Count; i++)
				{
					m_children[i].Render(clSpriteBatch, sBlendColor);
				}
			}
		}

		public override void FitSizeToContents()
		{
			m_clLytMain.FitSizeToContents();
			m_clLytMain.RecalcLayout();
			// Assigning through this.Rect also runs the override above, which writes the rect back
			// to the layout.
			this.Rect = m_clLytMain.Rect;
		}
		#endregion // Base Overrides
	}
}
