using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;

namespace BF_GUI
{
	/// <summary>
	/// Lays out all controls you place
	/// on it in a table. The table structure
	/// consists of rows and each row
	/// consists of cells. Any cell may
	/// contain another control. The control
	/// is aligned within the cell depending
	/// on the alignment it has defined.
	/// </summary>
	internal class TableLayout : Image
	{
		///////////////////////////////////////////////////////////////////////
		// Member Variables
		///////////////////////////////////////////////////////////////////////

		// The layout control in which all rows are inserted
		// as vertical cells via m_vListRows
		LinearLayout		m_clLytMain;

		// A list of horizontal linear layout controls
		// which have cells where we insert the controls.
		// Each horizontal linear layout control is considered
		// a row of our table layout control.
		//
		// You basically need to enter all controls in the correct
		// order, i.e. when you have a table like:
		//
		// X	Y	Z
		// A	B	C
		// 1	2	3
		//
		// you must add the cells as:
		//
		// 1. Cell(X), Cell(Y), Cell(Z)
		// 2. Cell(A), Cell(B), Cell(C)
		// 3. Cell(1), Cell(2), Cell(3)
		//
		// hence: X,Y,Z,A,B,C,1,2,3
		List<LinearLayout>	m_listRows;
		

		///////////////////////////////////////////////////////////////////////
		// Properties
		///////////////////////////////////////////////////////////////////////
		#region Properties

		/// <summary>
		/// Sets or retrieves the position and size
		/// of the table using a rectangle.
		/// </summary>
		public override Rectangle Rect
		{
			get { return base.Rect; }
			set
			{
				// Set new rectangle
				base.Rect = value;

				// Update master control
				m_clLytMain.Rect = value;

				// Recalc layout
				m_clLytMain.RecalcLayout();

				// Recalc rows' layout
				foreach(LinearLayout clRow in m_listRows)
					clRow.RecalcLayout();
			}
		}
		
		/// <summary>
		/// Sets or retrieves the location of the table.
		/// </summary>
		public override Point Location
		{
			get { return base.Location; }
			set
			{
				// Set new location
				base.Location = value;

				// Update master control
				m_clLytMain.Location = value;

				// Recalc master control
				m_clLytMain.RecalcLayout();

				// Recalc all rows
				foreach(LinearLayout clRow in m_listRows)
					clRow.RecalcLayout();
			}
		}

		#endregion Properties
		///////////////////////////////////////////////////////////////////////
		// Construction / Destruction
		///////////////////////////////////////////////////////////////////////
		#region Construction / Destruction

		/// <summary>
		/// Creates a table layout instance.
		/// </summary>
		public TableLayout()
		{
			// Set own image properties
			SetTexture(null);
			Color = Color.Transparent;			// Default to transparent
			
			// Allocate and initialize the master control
			m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);
			
			// Allocate list of rows
			m_listRows = new List<LinearLayout>();

			// Add master control as child of
			// this control
			AddChild(m_clLytMain);
		}

		/// <summary>
		/// Recalculates the table layout sizes.
		/// </summary>
		public void RecalcLayout()
		{
			// Recalc layout
			m_clLytMain.RecalcLayout();

			// Recalc each row
			foreach(LinearLayout clRow in m_listRows)
				clRow.RecalcLayout();
		}

		#endregion Construction / Destruction
		///////////////////////////////////////////////////////////////////////
		// Public Methods
		///////////////////////////////////////////////////////////////////////
		#region Public Methods

		/// <summary>
		/// Adds a new vertical row to the layout.
		/// </summary>
		public void AddRow(int iWidth, int iHeight,
			int iBorderLeft = 0, int iBorderTop = 0,
			int iBorderRight = 0, int iBorderBottom = 0,
			float fWeight = -1)
		{
			// Add a new row of child controls,
			// doing so by allocating a horizontal
			// list
			LinearLayout clRow = new LinearLayout(
				LinearLayout.EType.TYPE_HORIZONTAL, iWidth, iHeight);

			// Add do collection
			m_listRows.Add(clRow);

			// Create cell for this entry's row
			LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(clRow);
			sCell.m_iBorderLeft		= iBorderLeft;
			sCell.m_iBorderRight	= iBorderRight;
			sCell.m_iBorderTop		= iBorderTop;
			sCell.m_iBorderBottom	= iBorderBottom;
			sCell.m_fWeight			= fWeight;
			sCell.m_bControlFillCell= (fWeight != -1.0f);

			// Add the cell as a master row
			// cell
			m_clLytMain.AddCell(sCell);

		}

		/// <summary>
		/// Swaps two cells on indices
		/// </summary>
		public void SwapCells(int iFirstRowIndex, int iFirstCellIndex,
							  int iSecondRowIndex, int iSecondCellIndex)
		{
			// Check range
			if (iFirstRowIndex >= m_listRows.Count || iSecondRowIndex >= m_listRows.Count)
				return;

			// Get first cell
			LinearLayout.SCell? clFirst = m_listRows[iFirstRowIndex].GetCell(iFirstCellIndex);

			// Get second cell
			LinearLayout.SCell? clSecond = m_listRows[iSecondRowIndex].GetCell(iSecondCellIndex);

			// Check
			if (!clFirst.HasValue || !clSecond.HasValue)
				return;

			// Replace the first cell by the second one
			m_listRows[iFirstRowIndex].RemoveCell(iFirstCellIndex);
			m_listRows[iFirstRowIndex].InsertCell(iFirstCellIndex, clSecond.Value);

			// Replace the second cell by the first one
			m_listRows[iSecondRowIndex].RemoveCell(iSecondCellIndex);
			m_listRows[iSecondRowIndex].InsertCell(iSecondCellIndex, clFirst.Value);
		}

		/// <summary>
		/// Retrieves the row and column of a control, if the control
		/// has been added to the table. On error, both row and column
		/// are set to -1.
		/// </summary>
		public void GetRowColumnOfControl(Control clControl, out int iRow, out int iColumn)
		{
			// Look for control
			for (int i = 0; i < m_listRows.Count; i++)
			{
				// Look for column in row
				iColumn = m_listRows[i].GetCellIndex(clControl);
				if (iColumn != -1)
				{
					iRow = i;
					return;
				}
			}
			iRow = -1;
			iColumn = -1;
		}

		/// <summary>
		/// Retrieves the number of rows.
		/// </summary>
		public int GetNumRows()
		{
			return m_listRows.Count;
		}

		/// <summary>
		/// Sets a rows height based on the row contents.
		/// </summary>
		public void FitRowHeightToContents(int iRowIndex)
		{
			// Have the row fit its contents
			m_listRows[iRowIndex].FitHeightToContents();
		}

		/// <summary>
		/// Sets a rows width based on the row contents.
		/// </summary>
		public void FitRowWidthToContents(int iRowIndex)
		{
			// Have the row fit its contents
			m_listRows[iRowIndex].FitWidthToContents();
		}

		/// <summary>
		/// Adds a cell to the selected row
		/// </summary>
		public void AddCell(int iRow, LinearLayout.SCell sCell)
		{
			// Check that row is valid
			if (iRow >= m_listRows.Count)
				return;

			// Proceed
			m_listRows[iRow].AddCell(sCell);
		}

		/// <summary>
		/// Sets the color of a row.
		/// </summary>
		public void SetRowColor(int iRow, Color sColor)
		{
			// Check that row is valid
			if (iRow >= m_listRows.Count)
				return;

			// Proceed
			m_listRows[iRow].Color = sColor;
		}

		/// <summary>
		/// Sizes the table to its contents.
		/// </summary>
		public void FitSizeToContents()
		{
			// Size the master control which fits
			// the size of everything contained
			// in the table
			m_clLytMain.FitSizeToContents();

			// Update the rectangle value
			Rect = m_clLytMain.Rect;
		}
		
		/// <summary>
		/// Prepares parent for rendering.
		/// </summary>
		public override void BeginRender(SpriteBatch clSpriteBatch)
		{
			// Parent has to do it
			if (null != m_parent)
				m_parent.BeginRender(clSpriteBatch);
		}

		/// <summary>
		/// Ends rendering for parent.
		/// </summary>
		public override void EndRender(SpriteBatch clSpriteBatch)
		{
			// Parent has to do it
			if (null != m_parent)
				m_parent.EndRender(clSpriteBatch);
		}

		/// <summary>
		/// Renders the control.
		/// </summary>
		public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
		{
			// First, render our own image. We don't
			// care about any errors for that.
			base.Render(clSpriteBatch, sBlendColor);

			// Render our elements
			if (m_bVisible)
			{
				// Render all the child controls which
				// are our layout panels
				for (int i = 0; i < m_children.Count; i++)
					m_children[i].Render(clSpriteBatch, sBlendColor);
			}
		}

		/// <summary>
		/// Updates the position and size of the control to a
		/// new scale value.
		/// </summary>
		public override void ApplyScaleFactors(float fScaleX, float fScaleY)
		{
			// First apply myself
			Rectangle sRect = base.Rect;
			sRect.X			= (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
			sRect.Y			= (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
			sRect.Width		= (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
			sRect.Height	= (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
			base.Rect = sRect;

			// Then, apply my layout
			m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
		}

		#endregion Public Methods
	}
}
