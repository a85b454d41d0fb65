using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using IBM.Data.Tools.Utilities;
namespace IBM.Data.Tools.Widgets
{	
	/// <summary>
	///
	/// A HostedControl is a control we'll stick in the grid.  It doesn't do a whole lot,
	/// it mostly just aids the grid in display.
	/// 
	/// </summary>
	///
	internal class HostedControl
	{
		/// <summary>
		/// Keeps the grid, control and the grid's Row and Column objects, so the control follows
		/// its cell when rows or columns move.
		/// </summary>
		internal C1FlexGrid _grd;
		internal System.Windows.Forms.Control _ctl;
		internal Row _row;
		internal Column _col;



		/////////////////////////////////////////////////////////////////
		//
		// Constructor
		//

		internal HostedControl(C1FlexGrid grd, Control hosted, int row, int col)
		{
			_grd = grd;
			_ctl = hosted;
			// Holding the Row and Column rather than numbers lets UpdatePosition read the current
			// Index each time.
			_row = grd.Rows[row];
			_col = grd.Cols[col];

			// Adding the control to the grid's Controls makes its bounds relative to the grid's
			// client area.
			_grd.Controls.Add(_ctl);
		} //ctor

		internal bool UpdatePosition()
		{
			//Are we in a visible column/row?
			//If not, don't display.
			int rw = _row.Index;
			int cl = _col.Index;

			// A negative index means the row or column has been removed from the grid; false tells
			// the caller so.
			if ( rw < 0 || cl < 0)
				return false;

			// A cell scrolled out of view only hides the control; true means the row and column
			// still exist.
			if (rw < _grd.TopRow || rw > _grd.BottomRow || cl < _grd.LeftCol || cl > _grd.RightCol)
			{
				if (_ctl.Visible)
					_ctl.Visible = false;
				return true;
			}
			
			//We are sometimes called just to determine if we are out of range
			//so keep in that loop.

			Rectangle bounds = _grd.GetCellRect(rw, cl, false);
			
			Rectangle clientRect = _grd.ClientRectangle;
			// The clip area starts after the fixed header rows and columns, so a control in a
			// partly scrolled cell never covers the headers.
			clientRect.X     = _grd.Cols[_grd.Cols.Fixed].Left;
			clientRect.Y     = _grd.Rows[_grd.Rows.Fixed].Top;
			clientRect.Width  -= clientRect.X;
			clientRect.Height -= clientRect.Y;

			// Clipping to that area trims a cell that is only partly visible at the right or
			// bottom edge.
			bounds = Rectangle.Intersect(bounds, clientRect);
				
			// Setting Bounds and Visible only on change avoids needless layout and repaint work on
			// each scroll.
			if (_ctl.Bounds != bounds)
				_ctl.Bounds = bounds;

			if (!_ctl.Visible)
				_ctl.Visible = true;

			_ctl.Refresh();

			return true;
		} //Set bounds




	} //HostedControl class

} //namespace

///////////////////////////////////////////////////////////////////////////////
//
//          End of module
//
///////////////////////////////////////////////////////////////////////////////
