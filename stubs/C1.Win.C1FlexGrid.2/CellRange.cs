// Stand-in for ComponentOne FlexGrid's CellRange and HitTestInfo (C1.Win.C1FlexGrid): a block of
// cells whose style or image is set at once, and the cell under a point.
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
	/// <summary>The cells from (r1, c1) to (r2, c2) of a grid.</summary>
	public struct CellRange
	{
		private readonly C1FlexGridBase grid;
		internal int r1;
		internal int c1;
		internal int r2;
		internal int c2;

		internal CellRange(C1FlexGridBase grid, int r1, int c1, int r2, int c2)
		{
			this.grid = grid;
			this.r1 = r1;
			this.c1 = c1;
			this.r2 = r2;
			this.c2 = c2;
		}

		/// <summary>Sets the style of every cell of the range (null takes it away).</summary>
		public CellStyle Style
		{
			set
			{
				for (int r = System.Math.Min(r1, r2); r <= System.Math.Max(r1, r2); r++)
				{
					for (int c = System.Math.Min(c1, c2); c <= System.Math.Max(c1, c2); c++)
					{
						grid.SetCellStyle(r, c, value);
					}
				}
			}
		}

		/// <summary>Sets the picture drawn in every cell of the range (null takes it away).</summary>
		public Image Image
		{
			set
			{
				for (int r = System.Math.Min(r1, r2); r <= System.Math.Max(r1, r2); r++)
				{
					for (int c = System.Math.Min(c1, c2); c <= System.Math.Max(c1, c2); c++)
					{
						grid.SetCellImage(r, c, value);
					}
				}
			}
		}
	}

	/// <summary>The cell at a point of the grid's client area; -1 where there is none.</summary>
	public struct HitTestInfo
	{
		private readonly int row;
		private readonly int col;

		internal HitTestInfo(int row, int col)
		{
			this.row = row;
			this.col = col;
		}

		public int Row
		{
			get { return row; }
		}

		public int Column
		{
			get { return col; }
		}
	}
}
