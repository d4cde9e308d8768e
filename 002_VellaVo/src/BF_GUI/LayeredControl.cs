/*
 * Groups child controls at offsets relative to its own location and forwards scaling and rendering
 * to them. Offsets are stored per control and applied only by UpdatePositions. Moving this control
 * or changing an offset does not move any child until UpdatePositions is called again.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BF_GUI
{
	class LayeredControl : Control
	{
		/// <summary>
		/// Pairs a child with its offset from this control's location.
		/// </summary>
		private struct SControlData
		{
			public Control m_clControl;
			public Vector2 m_clRelativePos;
		};

		private List<SControlData> m_listControls;


		public LayeredControl(int iWidth, int iHeight)
		{
			m_listControls = new List<SControlData>();
			Rect = new Rectangle(0, 0, iWidth, iHeight);
		}

		public void AddControl(Control clControl, Vector2 sRelativePos)
		{
			SControlData sData;
			sData.m_clControl = clControl;
			sData.m_clRelativePos = sRelativePos;
			m_listControls.Add(sData);
		}

		/// <summary>
		/// Updates every entry holding the control, duplicates included, and does nothing if the
		/// control is absent. The struct is copied out, changed and written back, because list
		/// elements of struct type cannot be modified in place.
		/// </summary>
		public void SetControlPosition(Control clControl, Vector2 sRelativePos)
		{
			for (int i = 0; i < m_listControls.Count; i++)
			{
				if (m_listControls[i].m_clControl == clControl)
				{
					SControlData sData = m_listControls[i];
					sData.m_clRelativePos = sRelativePos;
					m_listControls[i] = sData;
				}
			}
		}

		public void UpdatePositions()
		{
			foreach (SControlData sData in m_listControls)
			{
				Point sPos = Location;
				// Offsets are cast to int, which truncates toward zero: an offset of 2.7 places
				// the child 2 pixels away.
				sPos.X += (int)sData.m_clRelativePos.X;
				sPos.Y += (int)sData.m_clRelativePos.Y;

				sData.m_clControl.Location = sPos;
			}
		}

		public override void ApplyScaleFactors(float fScaleX, float fScaleY)
		{
			base.ApplyScaleFactors(fScaleX, fScaleY);

			foreach (SControlData sData in m_listControls)
			{
				sData.m_clControl.ApplyScaleFactors(fScaleX, fScaleY);
			}
		}

		public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
		{
			base.Render(clSpriteBatch, sBlendColor);

			// Children are rendered only while this control is visible, and after the base render.
			if (m_bVisible)
			{
				foreach (SControlData sData in m_listControls)
				{
					sData.m_clControl.Render(clSpriteBatch, sBlendColor);
				}
			}
		}
	};
}
