/*
 * A touch-driven button built on Image that keeps a texture and a tint color for each visual state
 * (inactive, active, disabled) and shows the pair for the current state. Setting VisualState swaps
 * in the stored texture, and Render multiplies that state's color into the incoming blend color.
 * UpdateInput moves the state from the first touch point and raises OnClick only for a press and
 * release that both land on this button. Changing Enabled resets the state to inactive or
 * disabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;

namespace BF_GUI
{
	class Button : Image
	{
		#region Consts
		/// <summary>
		/// VsMaxVisualStates is not a real state: it is the count of states and sizes the texture
		/// and color arrays.
		/// </summary>
		public enum EVisualStates
		{
			VsInactive,					/*!< Zustand - der Button wird normal angezeigt mit Hintergrundfarbe */
			VsActive,					/*!< Zustand - der Button wird gedrueckt angezeigt mit Hintergrundfarbe */
			VsDisabled,					/*!< Zustand - der Button is ausgegraut */
			VsMaxVisualStates
		}
		#endregion // Consts

		#region Delegates
		public delegate void OnClickEvent(Button clSender);
		#endregion // Delegates

		#region Members
		protected Button.EVisualStates m_eVisualState;
		protected BF_Graphic.TileTexture[] m_clTextures;
		protected Color[] m_clColors;
		#endregion // Members

		#region Methods
		public Button()
		{
			m_eVisualState = Button.EVisualStates.VsInactive;
			// Both arrays are indexed by the EVisualStates value, so there is one slot for each of
			// the three states.
			m_clTextures = new BF_Graphic.TileTexture[(int)EVisualStates.VsMaxVisualStates];
			m_clColors = new Color[(int)EVisualStates.VsMaxVisualStates];
			for (int currState = 0; currState < (int)EVisualStates.VsMaxVisualStates; currState++)
			{
				// White is the neutral tint: Render multiplies by it, so a state without an
				// explicit color keeps the blend color unchanged.
				m_clColors[currState] = Color.White;
			}
		}

		/// <summary>
		/// Takes the largest width and the largest height over the first tile rect of each image
		/// texture, so the button fits its biggest state image; with no image textures it becomes 0
		/// by 0.
		/// </summary>
		public virtual void FitSizeToContents()
		{
			int iWidth = 0;
			int iHeight = 0;

			for (int currVisualState = 0; currVisualState < (int)EVisualStates.VsMaxVisualStates; currVisualState++)
			{
				if (m_clTextures[currVisualState] != null && m_clTextures[currVisualState].Type == BF_Graphic.ETextureType.ImageTexture)
				{
					iWidth = Math.Max(iWidth, m_clTextures[currVisualState].m_sRects[0].Width);
					iHeight = Math.Max(iHeight, m_clTextures[currVisualState].m_sRects[0].Height);
				}
			}

			m_sRect.Width = iWidth;
			m_sRect.Height = iHeight;
		}
		#endregion // Methods

		#region Properties
		private Button.EVisualStates VisualState
		{
			get { return this.m_eVisualState; }
			// Storing the state also pushes that state's texture to the underlying Image, which
			// may be null if none was assigned.
			set { m_eVisualState = value; SetTexture(m_clTextures[(int)m_eVisualState]); }
		}

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}

			set
			{
				base.Enabled = value;
				if (value == true)
				{
					VisualState = EVisualStates.VsInactive;
				}
				else
				{
					VisualState = EVisualStates.VsDisabled;
				}
			}
		}
		#endregion // Properties

		#region base overrides
		/// <summary>
		/// Only the first touch point is examined; with no touches, or while disabled, the state is
		/// left as it is.
		/// </summary>
		public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
		{
			base.UpdateInput(clCurTouchState, ref clHitCtrl);

			if (clCurTouchState.Count == 0)
			{
				return;
			}

			// Hit status is read from the control the base pass reported as hit, so it must follow
			// base.UpdateInput.
			bool bIsHit = (this == clHitCtrl);
			if (Enabled == false)
			{
				return;
			}

			TouchLocation sTouchLocation = clCurTouchState[0];
			switch (sTouchLocation.State)
			{
				case TouchLocationState.Pressed:
					if (bIsHit == false)
					{
						break;
					}

					VisualState = EVisualStates.VsActive;
					break;
				case TouchLocationState.Released:
					// The old state is captured before the reset, so a click fires only for a
					// release that follows a press on this button and also lands on it.
					EVisualStates eOldVisualState = VisualState;
					VisualState = EVisualStates.VsInactive;
					if ((EVisualStates.VsActive == eOldVisualState) && (bIsHit == true) && (OnClick != null))
					{
						OnClick(this);
					}
					break;
				// Dragging off the button drops it back to inactive, which cancels the pending
				// click on release.
				case TouchLocationState.Moved:
					if (bIsHit == false)
					{
						VisualState = EVisualStates.VsInactive; 
					}
					break;
			}
		}

		public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
		{
			// Componentwise product: an inactive color of White * 0.75 with a white blend gives
			// 0.75 in every channel, alpha included.
			Color sFinalColor = new Color(m_clColors[(int)m_eVisualState].ToVector4() * sBlendColor.ToVector4());
			base.Render(clSpriteBatch, sFinalColor);
		}
		#endregion // base overrides

		#region Events
		public event Button.OnClickEvent OnClick;
		#endregion // Events

		public void SetTexture(Button.EVisualStates eState, BF_Graphic.TileTexture clTexture)
		{
			m_clTextures[(int)eState] = clTexture;
			// Re-applies the texture of the current state, so a change to the visible state's
			// texture shows at once.
			SetTexture(m_clTextures[(int)VisualState]);
		}

		public void SetColor(Button.EVisualStates eState, Color sColor)
		{
			m_clColors[(int)eState] = sColor;
		}
	}
}
