// Stand-in for ComponentOne FlexGrid's C1FlexGridBase (C1.Win.C1FlexGrid), continued: the cursor
// and the selection, the mouse (selecting, resizing, sorting, the outline's buttons) and the keys.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public partial class C1FlexGridBase
	{
		private int cursorRow = -1;
		private int cursorCol = -1;
		private int anchorRow = -1;
		private int anchorCol = -1;
		private int resizeCol = -1;
		private int resizeRow = -1;
		private int resizeStart;
		private int resizeSize;
		private bool dragSelecting;

		/// <summary>The cursor's row; setting it moves the cursor there (-1: none).</summary>
		public int Row
		{
			get { return cursorRow; }
			set { Select(value, cursorCol < 0 && value >= 0 ? Math.Min(cols.Fixed, cols.Count - 1) : cursorCol); }
		}

		/// <summary>The cursor's column; setting it moves the cursor there (-1: none).</summary>
		public int Col
		{
			get { return cursorCol; }
			set { Select(cursorRow < 0 && value >= 0 ? Math.Min(rows.Fixed, rows.Count - 1) : cursorRow, value); }
		}

		/// <summary>Moves the cursor to the cell and selects it alone.</summary>
		public void Select(int r, int c)
		{
			MoveCursor(r, c, false, true);
		}

		private int SelTop
		{
			get { return Math.Min(anchorRow, cursorRow); }
		}

		private int SelBottom
		{
			get { return Math.Max(anchorRow, cursorRow); }
		}

		private int SelLeft
		{
			// Only SelectionModeEnum.Row widens the selection to whole rows here; in Column mode
			// the selection is not widened to whole columns, which the real grid does.
			get { return selectionMode == SelectionModeEnum.Row ? Math.Min(cols.Fixed, cols.Count - 1) : Math.Min(anchorCol, cursorCol); }
		}

		private int SelRight
		{
			get { return selectionMode == SelectionModeEnum.Row ? cols.Count - 1 : Math.Max(anchorCol, cursorCol); }
		}

		private bool IsSelected(int r, int c)
		{
			return cursorRow >= 0 && r >= SelTop && r <= SelBottom && c >= SelLeft && c <= SelRight;
		}

		private CellRange CurrentRange
		{
			get { return new CellRange(this, anchorRow, anchorCol, cursorRow, cursorCol); }
		}

		private void SetSelection(int r, int c, int ar, int ac)
		{
			cursorRow = r;
			cursorCol = c;
			anchorRow = ar;
			anchorCol = ac;
			Invalidate();
		}

		/// <summary>Moves the cursor with the events a move raises: BeforeRowColChange and
		/// BeforeSelChange (either may cancel it), then AfterRowColChange, RowColChange, SelChange
		/// and EnterCell. An open editor is closed first; false if the move did not happen.</summary>
		private bool MoveCursor(int r, int c, bool extend, bool show)
		{
			if (r < -1 || r >= rows.Count)
			{
				throw new ArgumentOutOfRangeException("r");
			}
			if (c < -1 || c >= cols.Count)
			{
				throw new ArgumentOutOfRangeException("c");
			}
			// Only SelectionModeEnum.Default lets Shift, a drag or a header click stretch the
			// selection from the anchor. CellRange, RowRange, ColumnRange and the other range
			// modes keep a single cell or row in this stub, while the real grid lets them select
			// ranges.
			int ar = extend && selectionMode == SelectionModeEnum.Default ? anchorRow : r;
			int ac = extend && selectionMode == SelectionModeEnum.Default ? anchorCol : c;
			bool cellChanged = r != cursorRow || c != cursorCol;
			if (!cellChanged && ar == anchorRow && ac == anchorCol)
			{
				return true;
			}
			CellRange oldRange = CurrentRange;
			CellRange newRange = new CellRange(this, ar, ac, r, c);
			if (cellChanged && BeforeRowColChange != null)
			{
				RangeEventArgs e = new RangeEventArgs(oldRange, newRange);
				BeforeRowColChange(this, e);
				if (e.Cancel)
				{
					return false;
				}
			}
			if (BeforeSelChange != null)
			{
				RangeEventArgs e = new RangeEventArgs(oldRange, newRange);
				BeforeSelChange(this, e);
				if (e.Cancel)
				{
					return false;
				}
			}
			if (!FinishEditing(true))
			{
				return false;
			}
			SetSelection(r, c, ar, ac);
			if (show && r >= 0 && c >= 0)
			{
				ShowCell(r, c);
			}
			if (cellChanged)
			{
				SyncCurrency();
				if (AfterRowColChange != null)
				{
					AfterRowColChange(this, new RangeEventArgs(oldRange, newRange));
				}
				if (RowColChange != null)
				{
					RowColChange(this, EventArgs.Empty);
				}
			}
			if (SelChange != null)
			{
				SelChange(this, EventArgs.Empty);
			}
			if (cellChanged && r >= 0 && c >= 0 && EnterCell != null)
			{
				EnterCell(this, EventArgs.Empty);
			}
			return true;
		}

		/// <summary>Keeps the position of the data source's CurrencyManager on the cursor's record.</summary>
		private void SyncCurrency()
		{
			if (!IsBound || BindingContext == null)
			{
				return;
			}
			int i = cursorRow - rows.Fixed;
			try
			{
				string member = dataSource is DataTable ? "" : dataMember;
				CurrencyManager cm = BindingContext[dataSource, member] as CurrencyManager;
				if (cm != null && i >= 0 && i < cm.Count && cm.Position != i)
				{
					cm.Position = i;
				}
			}
			catch (ArgumentException)
			{
			}
		}

		// ---------------------------------------------------------------- mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!Focused && !ContainsFocus)
			{
				Focus();
			}
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			EnsureLayout();
			if (StartResize(e.X, e.Y))
			{
				return;
			}
			int r = RowAt(e.Y);
			int c = ColAt(e.X);
			if (r < 0 || c < 0)
			{
				return;
			}
			Rectangle rc = GetCellRect(r, c, false);
			if (c == tree.Column && r >= rows.Fixed && rows[r].IsNode && e.X < rc.Left + GlyphSize + 4)
			{
				FinishEditing(true);
				rows[r].Node.Collapsed = !rows[r].Node.Collapsed;
				return;
			}
			if (r < rows.Fixed)
			{
				if (c >= cols.Fixed && allowSorting != AllowSortingEnum.None)
				{
					Sort(c, (ModifierKeys & Keys.Control) != 0 && allowSorting == AllowSortingEnum.MultiColumn);
				}
				return;
			}
			if (c < cols.Fixed)
			{
				if (MoveCursor(r, Math.Min(cols.Fixed, cols.Count - 1), false, true) && selectionMode == SelectionModeEnum.Default)
				{
					anchorCol = cols.Count - 1;
					Invalidate();
				}
				return;
			}
			bool wasCurrent = r == cursorRow && c == cursorCol;
			if (wasCurrent && HasButton(r, c) && ButtonRect(rc).Contains(e.Location))
			{
				FinishEditing(true);
				Raise(CellButtonClick, r, c);
				return;
			}
			if (!MoveCursor(r, c, (ModifierKeys & Keys.Shift) != 0, true))
			{
				return;
			}
			if (IsBoolCell(r, c))
			{
				ToggleBool(r, c);
				return;
			}
			bool onArrow = ComboItems(r, c) != null && ButtonRect(rc).Contains(e.Location);
			if (wasCurrent || onArrow)
			{
				StartEditing(r, c, null, onArrow);
				return;
			}
			dragSelecting = selectionMode == SelectionModeEnum.Default;
		}

		private bool StartResize(int x, int y)
		{
			if (allowResizing == AllowResizingEnum.None)
			{
				return false;
			}
			if (y < FixedHeight)
			{
				for (int c = 0; c < cols.Count; c++)
				{
					if (ColShown(c) && Math.Abs(ColX(c) + colLeft[c + 1] - colLeft[c] - x) <= 2)
					{
						FinishEditing(true);
						resizeCol = c;
						resizeStart = x;
						resizeSize = colLeft[c + 1] - colLeft[c];
						return true;
					}
				}
			}
			// Rows are resizable only under AllowResizingEnum.Both, and the column check above
			// runs for every value but None. So AllowResizingEnum.Rows resizes columns and not
			// rows in this stub, the reverse of the real grid.
			if (allowResizing == AllowResizingEnum.Both && x < FixedWidth)
			{
				for (int r = 0; r < rows.Count; r++)
				{
					if (rowShown[r] && Math.Abs(RowY(r) + rowTop[r + 1] - rowTop[r] - y) <= 2)
					{
						FinishEditing(true);
						resizeRow = r;
						resizeStart = y;
						resizeSize = rowTop[r + 1] - rowTop[r];
						return true;
					}
				}
			}
			return false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (resizeCol >= 0)
			{
				cols[resizeCol].Width = Math.Max(4, resizeSize + e.X - resizeStart);
				return;
			}
			if (resizeRow >= 0)
			{
				rows[resizeRow].Height = Math.Max(4, resizeSize + e.Y - resizeStart);
				return;
			}
			if (dragSelecting && e.Button == MouseButtons.Left)
			{
				int r = RowAt(e.Y);
				int c = ColAt(e.X);
				if (r >= rows.Fixed && c >= cols.Fixed && (r != cursorRow || c != cursorCol))
				{
					MoveCursor(r, c, true, true);
				}
				return;
			}
			Cursor want = Cursors.Default;
			if (allowResizing != AllowResizingEnum.None && e.Y < FixedHeight)
			{
				EnsureLayout();
				for (int c = 0; c < cols.Count; c++)
				{
					if (ColShown(c) && Math.Abs(ColX(c) + colLeft[c + 1] - colLeft[c] - e.X) <= 2)
					{
						want = Cursors.VSplit;
					}
				}
			}
			if (Cursor != want)
			{
				Cursor = want;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			resizeCol = -1;
			resizeRow = -1;
			dragSelecting = false;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			Point p = PointToClient(MousePosition);
			int r = RowAt(p.Y);
			int c = ColAt(p.X);
			if (r >= rows.Fixed && c >= cols.Fixed && r == cursorRow && c == cursorCol && !IsBoolCell(r, c))
			{
				StartEditing(r, c, null, false);
			}
		}

		/// <summary>Sorts by column c, turning the order round on a second click: a bound grid
		/// through its DataView, an unbound one by moving its rows.</summary>
		private void Sort(int c, bool add)
		{
			if (!FinishEditing(true))
			{
				return;
			}
			DataView view = list as DataView;
			Column column = cols[c];
			if (view != null && column.prop != null)
			{
				string key = "[" + column.Name + "]";
				string sort = view.Sort ?? "";
				string order = sort.IndexOf(key + " ASC", StringComparison.OrdinalIgnoreCase) >= 0 ? " DESC" : " ASC";
				if (add && sort.Length > 0)
				{
					sort = sort.Replace(key + " ASC", "").Replace(key + " DESC", "").Trim(' ', ',');
					view.Sort = (sort.Length > 0 ? sort + ", " : "") + key + order;
				}
				else
				{
					view.Sort = key + order;
				}
				return;
			}
			if (IsBound)
			{
				return;
			}
			List<Row> body = rows.list.GetRange(rows.Fixed, rows.Count - rows.Fixed);
			List<Row> sorted = new List<Row>(body);
			// An unbound grid is ordered by each cell's shown text under the current culture, so
			// numeric values sort as text ("10" before "9"). The real grid compares the cell
			// values themselves.
			sorted.Sort((a, b) => string.Compare(Display(a, column), Display(b, column), StringComparison.CurrentCulture));
			bool same = true;
			for (int i = 0; i < body.Count; i++)
			{
				same &= ReferenceEquals(body[i], sorted[i]);
			}
			if (same)
			{
				sorted.Reverse();
			}
			rows.list.RemoveRange(rows.Fixed, body.Count);
			rows.list.InsertRange(rows.Fixed, sorted);
			LayoutChanged();
		}

		private static string Display(Row row, Column column)
		{
			object v;
			row.values.TryGetValue(column, out v);
			return v == null ? "" : v.ToString();
		}

		// ---------------------------------------------------------------- keys

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
				case Keys.Enter:
				case Keys.Escape:
					return true;
				case Keys.Tab:
					return keyActionTab != KeyActionEnum.None && (keyData & (Keys.Control | Keys.Alt)) == 0;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>A character typed on an editable cell is the grid's, which starts the edit with
		/// it (OnKeyPress), not a mnemonic of the form's buttons.</summary>
		protected override bool IsInputChar(char charCode)
		{
			return (!char.IsControl(charCode) && CanEdit(cursorRow, cursorCol)) || base.IsInputChar(charCode);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || cursorRow < 0 || cursorCol < 0)
			{
				return;
			}
			bool shift = e.Shift;
			e.Handled = true;
			switch (e.KeyCode)
			{
				case Keys.Up:
					MoveCursor(NextRow(cursorRow, -1), cursorCol, shift, true);
					break;
				case Keys.Down:
					MoveCursor(NextRow(cursorRow, 1), cursorCol, shift, true);
					break;
				case Keys.Left:
					MoveCursor(cursorRow, NextCol(cursorCol, -1), shift, true);
					break;
				case Keys.Right:
					MoveCursor(cursorRow, NextCol(cursorCol, 1), shift, true);
					break;
				case Keys.PageUp:
				case Keys.PageDown:
					{
						int step = Math.Max(1, BottomRow - TopRow);
						int r = cursorRow;
						for (int i = 0; i < step; i++)
						{
							r = NextRow(r, e.KeyCode == Keys.PageUp ? -1 : 1);
						}
						MoveCursor(r, cursorCol, shift, true);
						break;
					}
				case Keys.Home:
					MoveCursor(e.Control ? NextRow(rows.Fixed - 1, 1) : cursorRow, NextCol(cols.Fixed - 1, 1), shift, true);
					break;
				case Keys.End:
					MoveCursor(e.Control ? NextRow(rows.Count, -1) : cursorRow, NextCol(cols.Count, -1), shift, true);
					break;
				case Keys.Tab:
					KeyAction(keyActionTab, shift);
					break;
				case Keys.Enter:
					KeyAction(keyActionEnter, false);
					break;
				case Keys.F2:
					StartEditing(cursorRow, cursorCol, null, false);
					break;
				case Keys.Space:
					if (IsBoolCell(cursorRow, cursorCol))
					{
						ToggleBool(cursorRow, cursorCol);
					}
					else
					{
						e.Handled = false;
					}
					break;
				case Keys.Delete:
					if (allowDelete && (selectionMode == SelectionModeEnum.Row || (SelLeft <= cols.Fixed && SelRight == cols.Count - 1)))
					{
						DeleteSelectedRows();
					}
					else
					{
						e.Handled = false;
					}
					break;
				default:
					e.Handled = false;
					break;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || cursorRow < rows.Fixed || cursorCol < cols.Fixed || char.IsControl(e.KeyChar))
			{
				return;
			}
			if (IsBoolCell(cursorRow, cursorCol))
			{
				e.Handled = true;
				return;
			}
			e.Handled = StartEditing(cursorRow, cursorCol, e.KeyChar, false);
		}

		/// <summary>Moves the cursor as Tab or Enter are set to; MoveAcrossOut, and None for Tab,
		/// hand the focus on past the last cell.</summary>
		private void KeyAction(KeyActionEnum action, bool back)
		{
			int d = back ? -1 : 1;
			switch (action)
			{
				case KeyActionEnum.MoveDown:
					MoveCursor(NextRow(cursorRow, d), cursorCol, false, true);
					break;
				case KeyActionEnum.MoveAcross:
				case KeyActionEnum.MoveAcrossOut:
					{
						int c = NextCol(cursorCol, d);
						int r = cursorRow;
						if (c == cursorCol)
						{
							r = NextRow(cursorRow, d);
							if (r == cursorRow)
							{
								if (action == KeyActionEnum.MoveAcrossOut)
								{
									LeaveGrid(back);
								}
								return;
							}
							c = back ? NextCol(cols.Count, -1) : NextCol(cols.Fixed - 1, 1);
						}
						MoveCursor(r, c, false, true);
						break;
					}
				default:
					LeaveGrid(back);
					break;
			}
		}

		private void LeaveGrid(bool back)
		{
			if (Parent != null)
			{
				Parent.SelectNextControl(this, !back, true, true, true);
			}
		}

		/// <summary>The next shown row after r in direction d, or r at the end.</summary>
		private int NextRow(int r, int d)
		{
			EnsureLayout();
			for (int i = r + d; i >= rows.Fixed && i < rows.Count; i += d)
			{
				if (rowShown[i])
				{
					return i;
				}
			}
			return Math.Max(Math.Min(r, rows.Count - 1), rows.Count > rows.Fixed ? rows.Fixed : -1);
		}

		/// <summary>The next shown column after c in direction d, or c at the end.</summary>
		private int NextCol(int c, int d)
		{
			for (int i = c + d; i >= cols.Fixed && i < cols.Count; i += d)
			{
				if (ColShown(i))
				{
					return i;
				}
			}
			return Math.Max(Math.Min(c, cols.Count - 1), cols.Count > cols.Fixed ? cols.Fixed : -1);
		}

		/// <summary>Deletes the selected rows, each after BeforeDeleteRow (which may cancel it)
		/// and followed by AfterDeleteRow.</summary>
		private void DeleteSelectedRows()
		{
			if (!FinishEditing(false))
			{
				return;
			}
			int top = Math.Max(SelTop, rows.Fixed);
			for (int r = SelBottom; r >= top; r--)
			{
				if (IsNewRecordRow(r) || !Raise(BeforeDeleteRow, r, -1))
				{
					continue;
				}
				rows.Remove(r);
				Raise(AfterDeleteRow, r, -1);
			}
			int nr = Math.Min(top, rows.Count - 1);
			SetSelection(-1, -1, -1, -1);
			if (nr >= rows.Fixed && cols.Count > cols.Fixed)
			{
				Select(nr, Math.Max(cols.Fixed, Math.Min(cursorCol, cols.Count - 1)));
			}
		}
	}
}
