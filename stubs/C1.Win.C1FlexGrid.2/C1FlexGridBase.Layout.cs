// Stand-in for ComponentOne FlexGrid's C1FlexGridBase (C1.Win.C1FlexGrid), continued: where rows
// and columns lie, scrolling, and the cell under a point.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public partial class C1FlexGridBase
	{
		private int[] rowTop = new int[0];
		private int[] colLeft = new int[0];
		private bool[] rowShown = new bool[0];
		private int extraWidth;
		private bool layoutValid;
		private bool updatingScroll;

		internal void LayoutChanged()
		{
			layoutValid = false;
			if (initCount == 0 && redraw)
			{
				EnsureLayout();
				Invalidate();
			}
		}

		private int DefaultRowHeight
		{
			get { return Font.Height + 4; }
		}

		private const int DefaultColWidth = 75;

		private void EnsureLayout()
		{
			if (layoutValid && rowTop.Length == rows.Count + 1 && colLeft.Length == cols.Count + 1)
			{
				return;
			}
			layoutValid = true;
			int n = rows.Count;
			rowTop = new int[n + 1];
			rowShown = new bool[n + 1];
			int y = 0;
			int collapsedLevel = -1;
			for (int i = 0; i < n; i++)
			{
				Row r = rows[i];
				bool shown = r.Visible;
				if (i >= rows.Fixed)
				{
					if (r.IsNode)
					{
						if (collapsedLevel >= 0 && r.Node.Level > collapsedLevel)
						{
							shown = false;
						}
						else
						{
							collapsedLevel = r.Node.Collapsed ? r.Node.Level : -1;
						}
					}
					else if (collapsedLevel >= 0)
					{
						shown = false;
					}
				}
				rowShown[i] = shown;
				rowTop[i] = y;
				if (shown)
				{
					y += r.Height >= 0 ? r.Height : DefaultRowHeight;
				}
			}
			rowTop[n] = y;

			int m = cols.Count;
			colLeft = new int[m + 1];
			int x = 0;
			int last = -1;
			for (int i = 0; i < m; i++)
			{
				colLeft[i] = x;
				if (cols[i].Visible)
				{
					x += cols[i].Width >= 0 ? cols[i].Width : DefaultColWidth;
					last = i;
				}
			}
			colLeft[m] = x;
			extraWidth = 0;
			if (extendLastCol && last >= 0 && x < ClientSize.Width)
			{
				extraWidth = ClientSize.Width - x;
				for (int i = last + 1; i <= m; i++)
				{
					colLeft[i] += extraWidth;
				}
			}
			if (!updatingScroll)
			{
				updatingScroll = true;
				try
				{
					Size want = new Size(x, y);
					if (AutoScrollMinSize != want)
					{
						AutoScrollMinSize = want;
					}
				}
				finally
				{
					updatingScroll = false;
				}
			}
		}

		internal int RowTop(int r)
		{
			EnsureLayout();
			return rowTop[r];
		}

		internal int ColLeft(int c)
		{
			EnsureLayout();
			return colLeft[c];
		}

		private bool RowShown(int r)
		{
			EnsureLayout();
			return rowShown[r];
		}

		private bool ColShown(int c)
		{
			return cols[c].Visible;
		}

		private int FixedHeight
		{
			get { EnsureLayout(); return rowTop[rows.Fixed]; }
		}

		private int FixedWidth
		{
			get { EnsureLayout(); return colLeft[cols.Fixed]; }
		}

		private int RowY(int r)
		{
			EnsureLayout();
			return r < rows.Fixed ? rowTop[r] : rowTop[r] + AutoScrollPosition.Y;
		}

		private int ColX(int c)
		{
			EnsureLayout();
			return c < cols.Fixed ? colLeft[c] : colLeft[c] + AutoScrollPosition.X;
		}

		/// <summary>Where the cell lies in the client area; show scrolls it into view first.</summary>
		public Rectangle GetCellRect(int r, int c, bool show)
		{
			if (show)
			{
				ShowCell(r, c);
			}
			EnsureLayout();
			return new Rectangle(ColX(c), RowY(r), colLeft[c + 1] - colLeft[c], rowTop[r + 1] - rowTop[r]);
		}

		/// <summary>Scrolls so that the cell is in view.</summary>
		public void ShowCell(int r, int c)
		{
			EnsureLayout();
			int sx = -AutoScrollPosition.X;
			int sy = -AutoScrollPosition.Y;
			if (r >= rows.Fixed && r < rows.Count)
			{
				if (rowTop[r] < sy + FixedHeight)
				{
					sy = rowTop[r] - FixedHeight;
				}
				else if (rowTop[r + 1] > sy + ClientSize.Height)
				{
					sy = Math.Min(rowTop[r] - FixedHeight, rowTop[r + 1] - ClientSize.Height);
				}
			}
			if (c >= cols.Fixed && c < cols.Count)
			{
				if (colLeft[c] < sx + FixedWidth)
				{
					sx = colLeft[c] - FixedWidth;
				}
				else if (colLeft[c + 1] > sx + ClientSize.Width)
				{
					sx = Math.Min(colLeft[c] - FixedWidth, colLeft[c + 1] - ClientSize.Width);
				}
			}
			ScrollPosition = new Point(-Math.Max(0, sx), -Math.Max(0, sy));
		}

		/// <summary>The scrolled distance as negative offsets (0, -100 is 100 pixels down).</summary>
		public Point ScrollPosition
		{
			get { return AutoScrollPosition; }
			set
			{
				Point old = AutoScrollPosition;
				AutoScrollPosition = new Point(-value.X, -value.Y);
				if (old != AutoScrollPosition)
				{
					Scrolled();
				}
			}
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Scrolled();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Scrolled();
		}

		private void Scrolled()
		{
			PlaceEditor();
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			layoutValid = false;
			EnsureLayout();
			PlaceEditor();
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			LayoutChanged();
		}

		/// <summary>First scrollable row in view.</summary>
		public int TopRow
		{
			get
			{
				EnsureLayout();
				for (int r = rows.Fixed; r < rows.Count; r++)
				{
					if (rowShown[r] && RowY(r) + rowTop[r + 1] - rowTop[r] > FixedHeight)
					{
						return r;
					}
				}
				return rows.Fixed;
			}
		}

		/// <summary>Last row in view, even partly.</summary>
		public int BottomRow
		{
			get
			{
				EnsureLayout();
				int last = rows.Fixed - 1;
				for (int r = rows.Fixed; r < rows.Count; r++)
				{
					if (rowShown[r] && RowY(r) < ClientSize.Height)
					{
						last = r;
					}
				}
				return last;
			}
		}

		/// <summary>First scrollable column in view.</summary>
		public int LeftCol
		{
			get
			{
				EnsureLayout();
				for (int c = cols.Fixed; c < cols.Count; c++)
				{
					if (ColShown(c) && ColX(c) + colLeft[c + 1] - colLeft[c] > FixedWidth)
					{
						return c;
					}
				}
				return cols.Fixed;
			}
		}

		/// <summary>Last column in view, even partly.</summary>
		public int RightCol
		{
			get
			{
				EnsureLayout();
				int last = cols.Fixed - 1;
				for (int c = cols.Fixed; c < cols.Count; c++)
				{
					if (ColShown(c) && ColX(c) < ClientSize.Width)
					{
						last = c;
					}
				}
				return last;
			}
		}

		/// <summary>The cell at the client point (x, y).</summary>
		public HitTestInfo HitTest(int x, int y)
		{
			return new HitTestInfo(RowAt(y), ColAt(x));
		}

		private int RowAt(int y)
		{
			EnsureLayout();
			int from = y < FixedHeight ? 0 : rows.Fixed;
			int to = y < FixedHeight ? rows.Fixed : rows.Count;
			for (int r = from; r < to; r++)
			{
				int top = RowY(r);
				if (rowShown[r] && y >= top && y < top + rowTop[r + 1] - rowTop[r])
				{
					return r;
				}
			}
			return -1;
		}

		private int ColAt(int x)
		{
			EnsureLayout();
			int from = x < FixedWidth ? 0 : cols.Fixed;
			int to = x < FixedWidth ? cols.Fixed : cols.Count;
			for (int c = from; c < to; c++)
			{
				int left = ColX(c);
				if (ColShown(c) && x >= left && x < left + colLeft[c + 1] - colLeft[c])
				{
					return c;
				}
			}
			return -1;
		}

		/// <summary>Sizes column c to its widest text.</summary>
		public void AutoSizeCol(int c)
		{
			AutoSize(c, 0);
		}

		/// <summary>Sizes every column to its widest text, with extraSpace pixels more.</summary>
		public void AutoSizeCols(int extraSpace)
		{
			for (int c = 0; c < cols.Count; c++)
			{
				if (c >= cols.Fixed || HasText(c))
				{
					AutoSize(c, extraSpace);
				}
			}
		}

		private bool HasText(int c)
		{
			for (int r = 0; r < rows.Count; r++)
			{
				if (GetDataDisplay(r, c).Length > 0)
				{
					return true;
				}
			}
			return false;
		}

		private void AutoSize(int c, int extraSpace)
		{
			EnsureLayout();
			int w = 16;
			using (Graphics g = CreateGraphics())
			{
				for (int r = 0; r < rows.Count; r++)
				{
					if (!rowShown[r])
					{
						continue;
					}
					string s = GetDataDisplay(r, c);
					if (s.Length > 0)
					{
						Font f = LookAt(r, c, null).Font;
						w = Math.Max(w, (int) Math.Ceiling(g.MeasureString(s, f).Width) + 6);
					}
				}
			}
			cols[c].Width = w + extraSpace;
		}
	}
}
