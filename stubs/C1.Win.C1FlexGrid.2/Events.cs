// Stand-in for ComponentOne FlexGrid's event arguments and handlers (C1.Win.C1FlexGrid): the ones
// the add-in subscribes to, with the fields its handlers read.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>A cell (row, column) an event is about; Cancel stops what is about to happen.</summary>
	public class RowColEventArgs : EventArgs
	{
		private readonly int row;
		private readonly int col;

		public RowColEventArgs(int row, int col)
		{
			this.row = row;
			this.col = col;
		}

		public int Row
		{
			get { return row; }
		}

		public int Col
		{
			get { return col; }
		}

		public bool Cancel { get; set; }
	}

	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	/// <summary>The edited cell; Cancel keeps the editor open.</summary>
	public class ValidateEditEventArgs : RowColEventArgs
	{
		public ValidateEditEventArgs(int row, int col) : base(row, col)
		{
		}
	}

	public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);

	/// <summary>A key typed into the editor of a cell; Handled drops it.</summary>
	public class KeyPressEditEventArgs : KeyPressEventArgs
	{
		private readonly int row;
		private readonly int col;

		public KeyPressEditEventArgs(int row, int col, char keyChar) : base(keyChar)
		{
			this.row = row;
			this.col = col;
		}

		public int Row
		{
			get { return row; }
		}

		public int Col
		{
			get { return col; }
		}
	}

	public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);

	/// <summary>The old and the new selection of a cursor or selection change.</summary>
	public class RangeEventArgs : EventArgs
	{
		private readonly CellRange oldRange;
		private readonly CellRange newRange;

		public RangeEventArgs(CellRange oldRange, CellRange newRange)
		{
			this.oldRange = oldRange;
			this.newRange = newRange;
		}

		public CellRange OldRange
		{
			get { return oldRange; }
		}

		public CellRange NewRange
		{
			get { return newRange; }
		}

		public bool Cancel { get; set; }
	}

	public delegate void RangeEventHandler(object sender, RangeEventArgs e);

	/// <summary>A cell about to be drawn; a handler may draw it itself and set Handled.</summary>
	public class OwnerDrawCellEventArgs : EventArgs
	{
		private readonly C1FlexGridBase grid;

		internal OwnerDrawCellEventArgs(C1FlexGridBase grid, Graphics graphics, int row, int col, Rectangle bounds, CellStyle style, string text, Image image)
		{
			this.grid = grid;
			Graphics = graphics;
			Row = row;
			Col = col;
			Bounds = bounds;
			Style = style;
			Text = text;
			Image = image;
		}

		public Graphics Graphics { get; private set; }

		public int Row { get; private set; }

		public int Col { get; private set; }

		public Rectangle Bounds { get; private set; }

		public CellStyle Style { get; set; }

		public string Text { get; set; }

		public Image Image { get; set; }

		public bool Handled { get; set; }

		/// <summary>Draws the cell the grid's way, with the Text, Image and Style set here.</summary>
		public void DrawCell()
		{
			grid.DrawCellContent(Graphics, Row, Col, Bounds, Style, Text, Image);
			Handled = true;
		}
	}

	public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

	/// <summary>What changed in the grid: its layout or a cell's value.</summary>
	public class GridChangedEventArgs : EventArgs
	{
		public GridChangedEventArgs(int row, int col)
		{
			Row = row;
			Col = col;
		}

		public int Row { get; private set; }

		public int Col { get; private set; }
	}

	public delegate void GridChangedEventHandler(object sender, GridChangedEventArgs e);

	/// <summary>An error the grid met writing a value (e.g. text that is no number in a number
	/// column); Handled keeps the grid from showing it.</summary>
	public class GridErrorEventArgs : EventArgs
	{
		public GridErrorEventArgs(int row, int col, Exception exception)
		{
			Row = row;
			Col = col;
			Exception = exception;
		}

		public int Row { get; private set; }

		public int Col { get; private set; }

		public Exception Exception { get; private set; }

		public bool Handled { get; set; }
	}

	public delegate void GridErrorEventHandler(object sender, GridErrorEventArgs e);
}
