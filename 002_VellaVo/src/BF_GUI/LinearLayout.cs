/*
 * Arranges a row or column of cells inside this image's rectangle, each cell holding an optional
 * control, borders, alignment, a weight and a visibility flag. Cells with weight at or below zero
 * are fixed and take their control's own size along the main axis. CalcDynamicSize subtracts those
 * cells and their borders from the layout's width or height, and each weighted cell gets its
 * weight times that remainder. RecalcLayout runs when the size changes through Rect and after
 * ApplyScaleFactors, while a pure move only shifts the controls by the delta. The fit-to-contents
 * methods resize the layout from its cells and set flags that ApplyScaleFactors honours again and
 * that an outside size change clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;

namespace BF_GUI
{
	internal class LinearLayout : Image
	{
		public enum EType
		{
			TYPE_HORIZONTAL,
			TYPE_VERTICAL,
		};

		/// <summary>
		/// Describes one slot of the layout. Border values are stored unscaled and multiplied by
		/// the current scale factors at layout time.
		/// </summary>
		public struct SCell
		{
			public Control m_clControl;
			
			public int m_iBorderLeft;
			public int m_iBorderTop;
			public int m_iBorderRight;
			public int m_iBorderBottom;
			
			public Graphic.EAlignmentV m_eVAlignment;
			public Graphic.EAlignmentH m_eHAlignment;

			/// <summary>
			/// Fraction of the dynamic size given to the cell; zero or negative marks the cell as
			/// fixed.
			/// </summary>
			public float m_fWeight;

			/// <summary>
			/// When set on a weighted cell, the control is resized to the whole cell area minus
			/// borders before alignment.
			/// </summary>
			public bool m_bControlFillCell;

			public bool m_bVisible;
		};

		private EType m_eType;
		private List<SCell> m_listCells = new List<SCell>();
		/// <summary>
		/// Current scale factors used for cell borders. They are replaced, not multiplied, by each
		/// ApplyScaleFactors call.
		/// </summary>
		private float m_fScaleX;
		private float m_fScaleY;
		/// <summary>
		/// Set by the fit methods and cleared by the Rect setter when that dimension changes, so a
		/// manual resize ends the fitting.
		/// </summary>
		private bool m_bFitWidthToContents;
		private bool m_bFitHeightToContents;

		public LinearLayout()
		{
			// Transparent by default, so the underlying image adds no visible background.
			Color = Color.Transparent;
			m_fScaleX = 1.0f;
			m_fScaleY = 1.0f;
		}

		public LinearLayout(EType eType, int iWidth = 0, int iHeight = 0)
		{
            Color = Color.Transparent;
			m_fScaleX = 1.0f;
			m_fScaleY = 1.0f;
			Init(eType, iWidth, iHeight);
		}

		/// <summary>
		/// The size is assigned through the Rect setter, which lays out the cells again when the
		/// size differs from the current one.
		/// </summary>
		public void Init(EType eType, int iWidth, int iHeight)
		{
			m_eType = eType;

			Rectangle sRect = Rect;
			sRect.Width = iWidth;
			sRect.Height = iHeight;
			Rect = sRect;
		}

        public override Rectangle Rect
        {
			get
			{
				return base.Rect;
			}
			set
			{
				// Keeps the previous rectangle so the setter can tell a resize from a pure move. A
				// resize relays out everything. A move only shifts controls, so a layout that
				// moves by 10 pixels moves each control by 10 without recomputing sizes.
				Rectangle sOldRect = base.Rect;
				base.Rect = value;

				if (m_bFitWidthToContents && sOldRect.Width != value.Width)
				{
					m_bFitWidthToContents = false;
				}

				if (m_bFitHeightToContents && sOldRect.Height != value.Height)
				{
					m_bFitHeightToContents = false;
				}

				if (value.Width != sOldRect.Width || value.Height != sOldRect.Height)
				{
					RecalcLayout();
				}
				else if (value.X != sOldRect.X || value.Y != sOldRect.Y)
				{
					RecalcPositions(value.X - sOldRect.X, value.Y - sOldRect.Y);
				}
			}
        }

		public override Point Location {
			get {
				return base.Location;
			}
			set {
				Point sOldLocation = base.Location;
				base.Location = value;

				RecalcPositions(value.X - sOldLocation.X, value.Y - sOldLocation.Y);
			}
		}

		public override void ApplyScaleFactors(float fScaleX, float fScaleY)
		{
			m_fScaleX = fScaleX;
			m_fScaleY = fScaleY;

			// The rectangle is scaled through base.Rect, bypassing this class's setter, so the fit
			// flags survive and no layout runs until the children have been scaled too.
			Rectangle sRect = base.Rect;
			sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
			sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
			sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
			sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
			base.Rect = sRect;

			if (m_children != null)
			{
				for (int i = 0; i < m_children.Count; i++)
				{
					m_children[i].ApplyScaleFactors(fScaleX, fScaleY);
				}
			}
			
			// Fitting runs after the children are scaled, so it measures their new sizes. The
			// final RecalcLayout then places them within the fitted rectangle.
			if (m_bFitWidthToContents)
			{
				FitWidthToContents();
			}

			if (m_bFitHeightToContents)
			{
				FitHeightToContents();
			}

			RecalcLayout();
		}

		/// <summary>
		/// The weight of -1 makes a default cell fixed, so its control keeps its own size along the
		/// layout axis.
		/// </summary>
		public static SCell CreateDefaultCell(Control clControl)
		{
			SCell sCell;

			sCell.m_clControl = clControl;

			sCell.m_iBorderLeft = 0;
			sCell.m_iBorderTop = 0;
			sCell.m_iBorderRight = 0;
			sCell.m_iBorderBottom = 0;

			sCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
			sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_CENTERED;

			sCell.m_fWeight = -1.0f;

			sCell.m_bControlFillCell = false;
			sCell.m_bVisible = true;

			return sCell;
		}

		/// <summary>
		/// Only a non-null control becomes a child. No layout is computed here, so RecalcLayout or
		/// a resize is needed to place the new cell.
		/// </summary>
		public void AddCell(SCell sCell)
		{
			m_listCells.Add(sCell);

			if (sCell.m_clControl != null)
			{
				AddChild(sCell.m_clControl);
			}
		}

		public void InsertCell(int iCellIndex, SCell sCell)
		{
			m_listCells.Insert(iCellIndex, sCell);

			if (sCell.m_clControl != null) {
				AddChild(sCell.m_clControl);
			}
		}

		/// <summary>
		/// Only the cell order changes. The child list stays as it is, and the new order takes
		/// effect at the next RecalcLayout.
		/// </summary>
		public void SwapCells(int iFirstCellIndex, int iSecondCellIndex)
		{
			if (iFirstCellIndex < m_listCells.Count && iSecondCellIndex < m_listCells.Count)
			{
				SCell temp = m_listCells[iFirstCellIndex];
				m_listCells[iFirstCellIndex] = m_listCells[iSecondCellIndex];
				m_listCells[iSecondCellIndex] = temp;
			}
		}

		/// <summary>
		/// Replaces the cell data only. The child list is left as it is, so the control in the new
		/// cell is not added as a child here.
		/// </summary>
		public void SetCell(int iCellIndex, SCell sCell)
		{
			if (iCellIndex >= m_listCells.Count)
			{
				return;
			}

			m_listCells[iCellIndex] = sCell;
		}

		/// <summary>
		/// Returns a copy of the struct, so changes to the result must be written back with
		/// SetCell.
		/// </summary>
		public SCell? GetCell(int iCellIndex)
		{
			if (iCellIndex >= m_listCells.Count)
			{
				return null;
			}

			return m_listCells[iCellIndex];
		}

		/// <summary>
		/// Returns the first cell whose control matches, or null. Passing null matches the first
		/// cell without a control.
		/// </summary>
		public SCell? GetCellByControl(Control clControl)
		{
			foreach (SCell sCell in m_listCells)
			{
				if (sCell.m_clControl == clControl)
				{
					return sCell;
				}
			}

			return null;
		}

		public int GetCellIndex(Control clControl)
		{
			for (int i = 0; i < m_listCells.Count; i++)
			{
				if (m_listCells[i].m_clControl == clControl)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Detaches the cell's control from the children before dropping the cell. Positions of the
		/// remaining cells change only at the next layout.
		/// </summary>
		public void RemoveCell(int iCellIndex)
		{
			if (m_listCells[iCellIndex].m_clControl != null)
			{
				RemoveChild(m_listCells[iCellIndex].m_clControl);
			}

			m_listCells.RemoveAt(iCellIndex);
		}

		public void RemoveAllCells()
		{
			while (m_listCells.Count > 0)
			{
				if (m_listCells[0].m_clControl != null)
				{
					RemoveChild(m_listCells[0].m_clControl);
				}
						
				m_listCells.RemoveAt(0);
			}
		}

		/// <summary>
		/// Only the first matching cell changes. Its flag removes it from layout and sizing, and
		/// the control's own visibility is set to match. Neither takes effect in the layout until
		/// it is computed again.
		/// </summary>
		public void MakeCellVisible(Control clControl, bool bVisible)
		{
			for (int i = 0; i < m_listCells.Count; i++)
			{
				SCell sCell = m_listCells[i];
				if (sCell.m_clControl == clControl)
				{
					sCell.m_bVisible = bVisible;
					sCell.m_clControl.Visible = bVisible;
					m_listCells[i] = sCell;
					return;
				}
			}
		}

		/// <summary>
		/// Moves each control by the same delta without touching sizes or cell data.
		/// </summary>
		private void RecalcPositions(int iDeltaX, int iDeltaY)
		{
			for (int i = 0; i < m_listCells.Count; i++)
			{
				SCell sCell = m_listCells[i];
				if (sCell.m_clControl != null)
				{
					Point sNewLocation = sCell.m_clControl.Location;
					sCell.m_clControl.Location = new Point(sNewLocation.X + iDeltaX, sNewLocation.Y + iDeltaY);
				}
			}
		}
		
		/// <summary>
		/// Walks the visible cells in order, building each cell's area from an accumulated position
		/// along the main axis and the full cross size minus that cell's borders. A fixed cell
		/// spans its control's size. A weighted cell spans weight times the dynamic size,
		/// truncated, minus its borders. Example, horizontal, width 400, scale 1: a fixed cell
		/// whose control is 100 wide with borders 5 and 5 leaves a dynamic size of 290. A cell with
		/// weight 0.5 and borders 10 and 10 then gets an area 145 - 20 = 125 wide, starting at x =
		/// 120.
		/// </summary>
		public void RecalcLayout()
		{
			int iDynSize = CalcDynamicSize();
		
			int iOffsetX = m_sRect.X;
			int iOffsetY = m_sRect.Y;

			int iAccumX = iOffsetX;
			int iAccumY = iOffsetY;

			// One working rectangle is reused for all cells. Each branch below sets every field it
			// reads, so nothing carries over from the previous cell.
			Rectangle sWorkRect = new Rectangle(0, 0, 0, 0);
			if (m_eType == EType.TYPE_HORIZONTAL)
			{
				for (int i = 0; i < m_listCells.Count; i++)
				{
					SCell sCell = m_listCells[i];

					if (sCell.m_bVisible)
					{
						int iBorderTop = sCell.m_iBorderTop;
						int iBorderLeft = sCell.m_iBorderLeft;
						int iBorderBottom = sCell.m_iBorderBottom;
						int iBorderRight = sCell.m_iBorderRight;

						iBorderTop = (int)Math.Round(iBorderTop * m_fScaleY, MidpointRounding.AwayFromZero);
						iBorderLeft = (int)Math.Round(iBorderLeft * m_fScaleX, MidpointRounding.AwayFromZero);
						iBorderBottom = (int)Math.Round(iBorderBottom * m_fScaleY, MidpointRounding.AwayFromZero);
						iBorderRight = (int)Math.Round(iBorderRight * m_fScaleX, MidpointRounding.AwayFromZero);

						sWorkRect.X = iAccumX + iBorderLeft;
						sWorkRect.Y = iOffsetY + iBorderTop;
						sWorkRect.Height = m_sRect.Height - (iBorderTop + iBorderBottom);

						if (sCell.m_clControl != null)
						{
							Rectangle sControlRect = sCell.m_clControl.Rect;

							if (IsCellFixed(i))
							{
								sWorkRect.Width = sControlRect.Width;
							}
							else 
							{
								sWorkRect.Width = (int)(sCell.m_fWeight * iDynSize) - (iBorderLeft + iBorderRight);

								if (sCell.m_bControlFillCell)
								{
									sControlRect.Width = sWorkRect.Width;
									sControlRect.Height = sWorkRect.Height;
								}
							}
						
							// Positions the control inside the cell area by the cell's alignments.
							// The control keeps its size unless the fill branch above changed it.
							Graphic.AlignInRect(ref sControlRect, sWorkRect, sCell.m_eVAlignment, sCell.m_eHAlignment, 0, 0);
							
							sCell.m_clControl.Rect = sControlRect;
						}
						else
						{
							// A cell without a control still takes its weighted width, acting as a
							// spacer.
							sWorkRect.Width = (int)(sCell.m_fWeight * iDynSize) - (iBorderLeft + iBorderRight);
						}

						m_listCells[i] = sCell;

						// The advance includes both borders, so the next cell starts where this
						// cell's right border ends.
						iAccumX += sWorkRect.Width + (iBorderLeft + iBorderRight);
					}
				}
			}
			else
			{
				for (int i = 0; i < m_listCells.Count; i++)
				{
					SCell sCell = m_listCells[i];

					if (sCell.m_bVisible)
					{
						int iBorderTop = sCell.m_iBorderTop;
						int iBorderLeft = sCell.m_iBorderLeft;
						int iBorderBottom = sCell.m_iBorderBottom;
						int iBorderRight = sCell.m_iBorderRight;

						iBorderTop = (int)Math.Round(iBorderTop * m_fScaleY, MidpointRounding.AwayFromZero);
						iBorderLeft = (int)Math.Round(iBorderLeft * m_fScaleX, MidpointRounding.AwayFromZero);
						iBorderBottom = (int)Math.Round(iBorderBottom * m_fScaleY, MidpointRounding.AwayFromZero);
						iBorderRight = (int)Math.Round(iBorderRight * m_fScaleX, MidpointRounding.AwayFromZero);

						sWorkRect.X = iOffsetX + iBorderLeft;
						sWorkRect.Y = iAccumY + iBorderTop;
						// In a column, each cell spans the full layout width minus its own left
						// and right borders, while heights come from the weight or the fixed
						// control.
						sWorkRect.Width = m_sRect.Width - (iBorderLeft + iBorderRight);

						if (sCell.m_clControl != null)
						{
							Rectangle sControlRect = sCell.m_clControl.Rect;

							if (IsCellFixed(i))
							{
								sWorkRect.Height = sControlRect.Height;
							}
							else 
							{
								sWorkRect.Height = (int)(sCell.m_fWeight * iDynSize) - (iBorderTop + iBorderBottom);

								if (sCell.m_bControlFillCell)
								{
									sControlRect.Height = sWorkRect.Height;
									sControlRect.Width = sWorkRect.Width;
								}
							}						
						
							Graphic.AlignInRect(ref sControlRect, sWorkRect, sCell.m_eVAlignment, sCell.m_eHAlignment, 0, 0);

							sCell.m_clControl.Rect = sControlRect;
						}
						else
						{
							sWorkRect.Height = (int)(sCell.m_fWeight * iDynSize) - (iBorderTop + iBorderBottom);
						}

						m_listCells[i] = sCell;

						iAccumY += sWorkRect.Height + (iBorderTop + iBorderBottom);
					}
				}
			}
		}

		/// <summary>
		/// A row becomes the sum of all visible cell widths with borders, and a column becomes its
		/// widest visible control plus borders. The flag is set afterwards because the Rect
		/// assignment clears it whenever the width changes.
		/// </summary>
		public void FitWidthToContents()
		{
			if (m_eType == EType.TYPE_HORIZONTAL)
			{
				// Weighted cells are measured from the current width, so in a row they keep their
				// share of the present size rather than a size of their own.
				int iDynSize = CalcDynamicSize();

				Rectangle sWorkRect = new Rectangle(0, 0, 0, 0);

				int iTotalWidth = 0;

				for (int i = 0; i < m_listCells.Count; i++)
				{
					SCell sCell = m_listCells[i];

					if (sCell.m_bVisible)
					{						
						int iBorderLeft = sCell.m_iBorderLeft;
						int iBorderRight = sCell.m_iBorderRight;

						iBorderLeft = (int)Math.Round(iBorderLeft * m_fScaleX, MidpointRounding.AwayFromZero);
						iBorderRight = (int)Math.Round(iBorderRight * m_fScaleX, MidpointRounding.AwayFromZero);

						if (sCell.m_clControl != null)
						{
							Rectangle sControlRect = sCell.m_clControl.Rect;

							if (IsCellFixed(i))
							{
								sWorkRect.Width = sControlRect.Width;
							}
							else 
							{
								sWorkRect.Width = (int)(sCell.m_fWeight * iDynSize) - (iBorderLeft + iBorderRight);
							}
						}
						else
						{
							sWorkRect.Width = (int)(sCell.m_fWeight * iDynSize) - (iBorderLeft + iBorderRight);
						}

						iTotalWidth += sWorkRect.Width + (iBorderLeft + iBorderRight);
					}
				}

				Rectangle sRect = Rect;
				sRect.Width = iTotalWidth;
				Rect = sRect;
			}
			else if (m_eType == EType.TYPE_VERTICAL)
			{
				int iMaxWidth = 0;

				for (int i = 0; i < m_listCells.Count; i++)
				{
					SCell sCell = m_listCells[i];

					if (sCell.m_bVisible)
					{
						int iBorderLeft = sCell.m_iBorderLeft;
						int iBorderRight = sCell.m_iBorderRight;

						iBorderLeft = (int)Math.Round(iBorderLeft * m_fScaleX, MidpointRounding.AwayFromZero);
						iBorderRight = (int)Math.Round(iBorderRight * m_fScaleX, MidpointRounding.AwayFromZero);

						// Cells without a control do not widen a column.
						if (sCell.m_clControl != null)
						{
							int iWidth = sCell.m_clControl.Width + iBorderLeft + iBorderRight;

							if (iWidth > iMaxWidth)
							{
								iMaxWidth = iWidth;
							}
						}
					}
				}

				Rectangle sRect = Rect;
				sRect.Width = iMaxWidth;
				Rect = sRect;
			}
	
			m_bFitWidthToContents = true;
		}

		/// <summary>
		/// The mirror of FitWidthToContents. A row takes its tallest visible control plus borders,
		/// and a column sums its cells' heights.
		/// </summary>
		public void FitHeightToContents()
		{
			if (m_eType == EType.TYPE_HORIZONTAL)
			{
				int iMaxHeight = 0;
				for (int i = 0; i < m_listCells.Count; i++)
				{
					SCell sCell = m_listCells[i];

					if (sCell.m_bVisible)
					{						
						int iBorderTop = sCell.m_iBorderTop;
						int iBorderBottom = sCell.m_iBorderBottom;

						iBorderTop = (int)Math.Round(iBorderTop * m_fScaleY, MidpointRounding.AwayFromZero);
						iBorderBottom = (int)Math.Round(iBorderBottom * m_fScaleY, MidpointRounding.AwayFromZero);

						if (sCell.m_clControl != null)
						{
							int iHeight = sCell.m_clControl.Height + iBorderTop + iBorderBottom;

							if (iHeight > iMaxHeight)
							{
								iMaxHeight = iHeight;
							}
						}
					}
				}

				Rectangle sRect = Rect;
				sRect.Height = iMaxHeight;
				Rect = sRect;
			}
			else if (m_eType == EType.TYPE_VERTICAL)
			{
				int iDynSize = CalcDynamicSize();

				Rectangle sWorkRect = new Rectangle(0, 0, 0, 0);

				int iTotalHeight = 0;

				for (int i = 0; i < m_listCells.Count; i++)
				{
					SCell sCell = m_listCells[i];

					if (sCell.m_bVisible)
					{						
						int iBorderTop = sCell.m_iBorderTop;
						int iBorderBottom = sCell.m_iBorderBottom;

						iBorderTop = (int)Math.Round(iBorderTop * m_fScaleY, MidpointRounding.AwayFromZero);
						iBorderBottom = (int)Math.Round(iBorderBottom * m_fScaleY, MidpointRounding.AwayFromZero);

						if (sCell.m_clControl != null)
						{
							Rectangle sControlRect = sCell.m_clControl.Rect;

							if (IsCellFixed(i))
							{
								sWorkRect.Height = sControlRect.Height;
							}
							else 
							{
								sWorkRect.Height = (int)(sCell.m_fWeight * iDynSize) - (iBorderTop + iBorderBottom);
							}
						}
						else
						{
							sWorkRect.Height = (int)(sCell.m_fWeight * iDynSize) - (iBorderTop + iBorderBottom);
						}

						iTotalHeight += sWorkRect.Height + (iBorderTop + iBorderBottom);
					}
				}

				Rectangle sRect = Rect;
				sRect.Height = iTotalHeight;
				Rect = sRect;
			}
			
			m_bFitHeightToContents = true;
		}

		public void FitSizeToContents()
		{
			FitWidthToContents();
			FitHeightToContents();
		}

		/// <summary>
		/// Clears the control and borders, and its weight of 0 makes the cell fixed. The child
		/// list, visibility and fill flags are left unchanged.
		/// </summary>
		private void ResetCell(int iCellIndex)
		{
			SCell sResetCell = m_listCells[iCellIndex];
			sResetCell.m_clControl = null;

			sResetCell.m_iBorderLeft = 0;
			sResetCell.m_iBorderTop = 0;
			sResetCell.m_iBorderRight = 0;
			sResetCell.m_iBorderBottom = 0;

			sResetCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
			sResetCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_CENTERED;
			sResetCell.m_fWeight = 0;

			m_listCells[iCellIndex] = sResetCell;
		}

		/// <summary>
		/// Weights of zero or below, including the default -1, count as fixed.
		/// </summary>
		private bool IsCellFixed(int iCellIndex)
		{
			return m_listCells[iCellIndex].m_fWeight <= 0.0f;
		}

		/// <summary>
		/// Starts from the layout's width for a row or height for a column and subtracts each
		/// visible fixed cell's control size and borders. Cells without a control subtract only
		/// their borders. Border sums are scaled and then cast, which truncates.
		/// </summary>
		private int CalcDynamicSize()
		{
			int iDynSize = 0;

			if (m_eType == EType.TYPE_HORIZONTAL)
			{
				iDynSize = m_sRect.Width;

				for (int i = 0; i < m_listCells.Count; i++)
				{
					if (IsCellFixed(i) && m_listCells[i].m_bVisible)
					{
						int iCellBorder = m_listCells[i].m_iBorderLeft + m_listCells[i].m_iBorderRight;
						iCellBorder = (int)(iCellBorder * m_fScaleX);
						int iCellSize = m_listCells[i].m_clControl != null ? m_listCells[i].m_clControl.Rect.Width : 0;

						iDynSize -= iCellSize + iCellBorder;
					}
				}
			}
			else
			{
				iDynSize = m_sRect.Height;

				for (int i = 0; i < m_listCells.Count; i++)
				{
					if (IsCellFixed(i) && m_listCells[i].m_bVisible)
					{
						int iCellBorder = m_listCells[i].m_iBorderTop + m_listCells[i].m_iBorderBottom;
						iCellBorder = (int)(iCellBorder * m_fScaleY);
						int iCellSize = m_listCells[i].m_clControl != null ? m_listCells[i].m_clControl.Rect.Height : 0;

						iDynSize -= iCellSize + iCellBorder;
					}
				}
			}

			return iDynSize;
		}

		/// <summary>
		/// The layout opens no drawing batch of its own and passes the request to its parent.
		/// Without a parent, nothing happens.
		/// </summary>
		public override void BeginRender(SpriteBatch clSpriteBatch)
        {
			if (m_parent != null)
			{
				m_parent.BeginRender(clSpriteBatch);
			}
        }

        public override void EndRender(SpriteBatch clSpriteBatch)
        {
			if (m_parent != null)
			{
				m_parent.EndRender(clSpriteBatch);
			}
        }

        /// <summary>
        /// Draws the image itself first, then every child in order, but only while the layout is
        /// visible.
        /// </summary>
        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
			base.Render(clSpriteBatch, sBlendColor);

			if (m_bVisible)
			{
				for (int i = 0; i < m_children.Count; i++)
				{
					m_children[i].Render(clSpriteBatch, sBlendColor);
				}
			}
		}
	};
}
