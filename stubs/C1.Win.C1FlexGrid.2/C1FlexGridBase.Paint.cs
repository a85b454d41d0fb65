// Stand-in for ComponentOne FlexGrid's C1FlexGridBase (C1.Win.C1FlexGrid), continued: drawing the
// cells with their styles, the headers, the outline, the selection and the cell buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public partial class C1FlexGridBase
	{
		/// <summary>A cell's attributes once its styles are laid over each other.</summary>
		internal struct Look
		{
			public Color BackColor;
			public Color ForeColor;
			public TextAlignEnum TextAlign;
			public bool WordWrap;
			public BorderStyleEnum Border;
			public BorderDirEnum BorderDir;
			public Font Font;
			public string ComboList;
		}

		private const int ButtonWidth = 16;
		private const int GlyphSize = 9;

		/// <summary>The styles of a cell from the most to the least particular one.</summary>
		private List<CellStyle> Layers(int r, int c, CellStyle first)
		{
			List<CellStyle> layers = new List<CellStyle>(6);
			Row row = rows[r];
			Column column = cols[c];
			if (first != null)
			{
				layers.Add(first);
			}
			CellStyle s;
			if (row.cellStyles.TryGetValue(column, out s))
			{
				layers.Add(s);
			}
			if (row.Style != null)
			{
				layers.Add(row.Style);
			}
			layers.Add(column.own);
			if (column.Style != null)
			{
				layers.Add(column.Style);
			}
			if (r < rows.Fixed || c < cols.Fixed)
			{
				layers.Add(styles["Fixed"]);
			}
			layers.Add(styles.Normal);
			return layers;
		}

		internal Look LookAt(int r, int c, CellStyle first)
		{
			List<CellStyle> layers = Layers(r, c, first);
			Look look = new Look();
			look.BackColor = Pick(layers, s => s.backColor, SystemColors.Window);
			look.ForeColor = Pick(layers, s => s.foreColor, SystemColors.WindowText);
			look.TextAlign = Pick(layers, s => s.textAlign, TextAlignEnum.GeneralCenter);
			look.WordWrap = Pick(layers, s => s.wordWrap, false);
			look.Border = Pick(layers, s => s.Border.style, BorderStyleEnum.Flat);
			look.BorderDir = Pick(layers, s => s.Border.direction, BorderDirEnum.Both);
			look.Font = Font;
			look.ComboList = "";
			foreach (CellStyle l in layers)
			{
				if (l.font != null)
				{
					look.Font = l.font;
					break;
				}
			}
			foreach (CellStyle l in layers)
			{
				if (l.comboList != null)
				{
					look.ComboList = l.comboList;
					break;
				}
			}
			return look;
		}

		private static T Pick<T>(List<CellStyle> layers, Func<CellStyle, T?> get, T fallback) where T : struct
		{
			foreach (CellStyle l in layers)
			{
				T? v = get(l);
				if (v.HasValue)
				{
					return v.Value;
				}
			}
			return fallback;
		}

		/// <summary>The most particular style of a cell, handed to OwnerDrawCell.</summary>
		private CellStyle StyleOf(int r, int c)
		{
			CellStyle s;
			if (rows[r].cellStyles.TryGetValue(cols[c], out s))
			{
				return s;
			}
			if (rows[r].Style != null)
			{
				return rows[r].Style;
			}
			if (cols[c].Style != null)
			{
				return cols[c].Style;
			}
			return r < rows.Fixed || c < cols.Fixed ? styles["Fixed"] : styles.Normal;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!redraw || initCount > 0)
			{
				return;
			}
			EnsureLayout();
			Graphics g = e.Graphics;
			CellStyle empty = styles["EmptyArea"];
			using (SolidBrush b = new SolidBrush(empty.backColor ?? SystemColors.AppWorkspace))
			{
				g.FillRectangle(b, ClientRectangle);
			}
			int fh = FixedHeight;
			int fw = FixedWidth;
			Size cs = ClientSize;
			// Scrolling cells first, then the fixed rows and columns over them.
			PaintBlock(g, rows.Fixed, rows.Count, cols.Fixed, cols.Count, new Rectangle(fw, fh, cs.Width - fw, cs.Height - fh));
			PaintBlock(g, 0, rows.Fixed, cols.Fixed, cols.Count, new Rectangle(fw, 0, cs.Width - fw, fh));
			PaintBlock(g, rows.Fixed, rows.Count, 0, cols.Fixed, new Rectangle(0, fh, fw, cs.Height - fh));
			PaintBlock(g, 0, rows.Fixed, 0, cols.Fixed, new Rectangle(0, 0, fw, fh));
			g.ResetClip();
			base.OnPaint(e);
		}

		private void PaintBlock(Graphics g, int r1, int r2, int c1, int c2, Rectangle clip)
		{
			if (clip.Width <= 0 || clip.Height <= 0)
			{
				return;
			}
			g.SetClip(clip);
			for (int r = r1; r < r2; r++)
			{
				if (!rowShown[r])
				{
					continue;
				}
				int y = RowY(r);
				int h = rowTop[r + 1] - rowTop[r];
				if (y + h < clip.Top || y > clip.Bottom)
				{
					continue;
				}
				for (int c = c1; c < c2; c++)
				{
					if (!ColShown(c))
					{
						continue;
					}
					int x = ColX(c);
					int w = colLeft[c + 1] - colLeft[c];
					int span = MergedSpan(r, c, c2);
					for (int k = 1; k < span; k++)
					{
						w += colLeft[c + k + 1] - colLeft[c + k];
					}
					if (x + w >= clip.Left && x <= clip.Right)
					{
						PaintCell(g, r, c, new Rectangle(x, y, w, h));
					}
					c += span - 1;
				}
			}
		}

		/// <summary>How many cells the cell's text covers: a node row's caption (merging by Nodes)
		/// or a merging row's text (Free) runs on over the empty cells after it.</summary>
		private int MergedSpan(int r, int c, int end)
		{
			bool merge = r >= rows.Fixed && ((allowMerging == AllowMergingEnum.Nodes && rows[r].IsNode)
				|| (allowMerging == AllowMergingEnum.Free && rows[r].AllowMerging));
			if (!merge || (r == cursorRow && c == cursorCol) || GetDataDisplay(r, c).Length == 0)
			{
				return 1;
			}
			int span = 1;
			while (c + span < end && ColShown(c + span) && GetDataDisplay(r, c + span).Length == 0
				&& !(r == cursorRow && c + span == cursorCol))
			{
				span++;
			}
			return span;
		}

		private void PaintCell(Graphics g, int r, int c, Rectangle rc)
		{
			string text = GetDataDisplay(r, c);
			Image image;
			rows[r].images.TryGetValue(cols[c], out image);
			// Free merging shows a run of equal values in a merging column once.
			if (allowMerging == AllowMergingEnum.Free && cols[c].AllowMerging && r > rows.Fixed && text.Length > 0)
			{
				int above = r - 1;
				while (above >= rows.Fixed && !rowShown[above])
				{
					above--;
				}
				if (above >= rows.Fixed && GetDataDisplay(above, c) == text)
				{
					text = "";
				}
			}
			if (drawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
			{
				OwnerDrawCellEventArgs e = new OwnerDrawCellEventArgs(this, g, r, c, rc, StyleOf(r, c), text, image);
				OwnerDrawCell(this, e);
				if (e.Handled)
				{
					return;
				}
				text = e.Text;
				image = e.Image;
				DrawCellContent(g, r, c, rc, e.Style == StyleOf(r, c) ? null : e.Style, text, image);
				return;
			}
			DrawCellContent(g, r, c, rc, null, text, image);
		}

		private bool ShowsHighlight
		{
			// HighLightEnum.Never still highlights while the grid has the focus in this stub; the
			// real grid then shows no highlight at all.
			get { return highLight == HighLightEnum.Always || ContainsFocus; }
		}

		internal void DrawCellContent(Graphics g, int r, int c, Rectangle rc, CellStyle style, string text, Image image)
		{
			Look look = LookAt(r, c, style);
			bool isFixed = r < rows.Fixed || c < cols.Fixed;
			bool cursor = r == cursorRow && c == cursorCol;
			bool selected = !isFixed && IsSelected(r, c) && ShowsHighlight && (!cursor || selectionMode == SelectionModeEnum.Row);
			Color back = look.BackColor;
			Color fore = look.ForeColor;
			if (selected)
			{
				CellStyle hl = styles["Highlight"];
				back = hl.backColor ?? SystemColors.Highlight;
				fore = hl.foreColor ?? SystemColors.HighlightText;
			}
			using (SolidBrush b = new SolidBrush(back))
			{
				g.FillRectangle(b, rc);
			}
			// Only the Raised and Flat borders are drawn here; any other BorderStyleEnum value
			// leaves the cell without a border, while the real grid draws each style.
			if (look.Border == BorderStyleEnum.Raised)
			{
				ControlPaint.DrawBorder3D(g, rc, Border3DStyle.RaisedInner);
			}
			else if (look.Border == BorderStyleEnum.Flat)
			{
				using (Pen p = new Pen(isFixed ? SystemColors.ControlDark : SystemColors.ControlLight))
				{
					g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
					if (look.BorderDir == BorderDirEnum.Both)
					{
						g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
					}
				}
			}
			Rectangle inner = Rectangle.Inflate(rc, -2, -1);

			// The cursor row's mark (or the new-record mark) in the first fixed column.
			if (c == 0 && cols.Fixed > 0 && r >= rows.Fixed)
			{
				if (IsNewRecordRow(r))
				{
					TextRenderer.DrawText(g, "*", look.Font, rc, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				}
				else if (showCursor && r == cursorRow)
				{
					int cy = rc.Top + rc.Height / 2;
					int cx = rc.Left + rc.Width / 2 - 2;
					using (SolidBrush b = new SolidBrush(fore))
					{
						g.FillPolygon(b, new Point[] { new Point(cx, cy - 4), new Point(cx + 4, cy), new Point(cx, cy + 4) });
					}
				}
			}

			// The outline's button in the tree column of a node row.
			if (c == tree.Column && r >= rows.Fixed && rows[r].IsNode)
			{
				Rectangle box = new Rectangle(inner.Left + 1, rc.Top + (rc.Height - GlyphSize) / 2, GlyphSize - 1, GlyphSize - 1);
				using (Pen p = new Pen(tree.LineColor == SystemColors.Window ? SystemColors.ControlDark : tree.LineColor))
				{
					g.DrawRectangle(p, box);
				}
				using (Pen p = new Pen(fore))
				{
					int my = box.Top + box.Height / 2;
					g.DrawLine(p, box.Left + 2, my, box.Right - 2, my);
					if (rows[r].Node.Collapsed)
					{
						int mx = box.Left + box.Width / 2;
						g.DrawLine(p, mx, box.Top + 2, mx, box.Bottom - 2);
					}
				}
				inner.X += GlyphSize + 3;
				inner.Width -= GlyphSize + 3;
			}

			if (image != null)
			{
				int ih = Math.Min(image.Height, inner.Height);
				int iw = image.Height == 0 ? 0 : image.Width * ih / image.Height;
				g.DrawImage(image, new Rectangle(inner.Left, inner.Top + (inner.Height - ih) / 2, iw, ih));
				inner.X += iw + 2;
				inner.Width -= iw + 2;
			}

			Type type = cols[c].DataType;
			if (!isFixed && (type == typeof(bool) || type == typeof(bool?)) && cols[c].DataMap == null)
			{
				object v = this[r, c];
				Rectangle box = new Rectangle(rc.Left + (rc.Width - 13) / 2, rc.Top + (rc.Height - 13) / 2, 13, 13);
				ControlPaint.DrawCheckBox(g, box, v is bool && (bool) v ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
			}
			else if (text != null && text.Length > 0)
			{
				TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
				if (look.WordWrap)
				{
					flags |= TextFormatFlags.WordBreak;
				}
				else
				{
					flags |= TextFormatFlags.SingleLine;
				}
				// Only the general alignment is honoured, by putting numbers at the right. Every
				// other TextAlign value still draws the text at the left, vertically centred,
				// unlike the real grid, which places it as the value names.
				if (look.TextAlign == TextAlignEnum.GeneralCenter && !isFixed && IsNumber(this[r, c]))
				{
					flags |= TextFormatFlags.Right;
				}
				TextRenderer.DrawText(g, text, look.Font, inner, fore, flags);
			}

			if (cursor && !isFixed)
			{
				if (HasButton(r, c) && !(editing && editor != null && !(editor is TextBox)))
				{
					ControlPaint.DrawButton(g, ButtonRect(rc), ButtonState.Normal);
					TextRenderer.DrawText(g, "...", look.Font, ButtonRect(rc), SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom);
				}
				else if (ComboItems(r, c) != null && !editing)
				{
					ControlPaint.DrawComboButton(g, ButtonRect(rc), ButtonState.Flat);
				}
				// Any FocusRectEnum value but None draws the same dotted rectangle in this stub;
				// the real grid draws a different rectangle for each style.
				if (focusRect != FocusRectEnum.None && ContainsFocus && !editing)
				{
					ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(rc, -1, -1));
				}
			}
		}

		private static bool IsNumber(object v)
		{
			return v is int || v is long || v is short || v is decimal || v is double || v is float || v is byte
				|| v is uint || v is ulong || v is ushort || v is sbyte;
		}

		private static Rectangle ButtonRect(Rectangle cell)
		{
			return new Rectangle(cell.Right - ButtonWidth - 1, cell.Top + 1, ButtonWidth, Math.Max(cell.Height - 3, 4));
		}
	}
}
