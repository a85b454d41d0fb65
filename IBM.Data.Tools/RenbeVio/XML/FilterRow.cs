/*
 * Turns one grid row into a filter line. Clicking a cell in that row opens a text box over the
 * cell. Enter, or leaving the box, stores the text in the cell and refilters the grid, while
 * Escape discards it. Filtering hides each later row whose displayed cell values lack any
 * non-empty filter text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace RenbeVio.XML
{
    /// <summary>
    /// A filter row under the headers of a grid: a click on one of its cells edits that column's
    /// filter text, and only the rows whose cells contain the filter texts (any case) stay shown.
    /// </summary>
    public class FilterRow
    {
        private readonly C1FlexGrid m_grid;
        private readonly int m_row;
        private readonly TextBox m_editor;
        private int m_editedCol = -1;

        public FilterRow(C1FlexGrid grid)
        {
            m_grid = grid;
            // Claims the row just after the existing fixed rows and makes it fixed too; with one
            // header row, this row is 1 and Fixed becomes 2.
            m_row = grid.Rows.Fixed;
            grid.Rows.Fixed = m_row + 1;
            m_editor = new TextBox();
            m_editor.Visible = false;
            m_editor.BorderStyle = BorderStyle.FixedSingle;
            m_editor.KeyDown += new KeyEventHandler(this.editor_KeyDown);
            m_editor.Leave += new EventHandler(this.editor_Leave);
            grid.Controls.Add(m_editor);
            grid.MouseClick += new MouseEventHandler(this.grid_MouseClick);
        }

        private void grid_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestInfo hit = m_grid.HitTest(e.X, e.Y);
            // Only clicks on this row's non-fixed cells start an edit.
            if (hit.Row != m_row || hit.Column < m_grid.Cols.Fixed)
                return;
            m_editedCol = hit.Column;
            m_editor.Bounds = m_grid.GetCellRect(m_row, m_editedCol, true);
            object filter = m_grid[m_row, m_editedCol];
            m_editor.Text = filter == null ? "" : filter.ToString();
            m_editor.Visible = true;
            m_editor.Focus();
        }

        private void editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                finishEdit(true);
            else if (e.KeyCode == Keys.Escape)
                finishEdit(false);
        }

        private void editor_Leave(object sender, EventArgs e)
        {
            finishEdit(true);
        }

        private void finishEdit(bool apply)
        {
            // Hiding the focused box can raise Leave. This early return keeps that Leave from
            // applying the text that Escape has just discarded.
            if (!m_editor.Visible)
                return;
            m_editor.Visible = false;
            if (apply && m_editedCol >= 0)
            {
                m_grid[m_row, m_editedCol] = m_editor.Text;
                ApplyFilter();
            }
            m_editedCol = -1;
        }

        /// <summary>
        /// Shows the rows that match every filter text, hides the others.
        /// </summary>
        public void ApplyFilter()
        {
            // Filtering starts at the row after the filter row, so the header and filter rows stay
            // shown.
            for (int r = m_row + 1; r < m_grid.Rows.Count; r++)
            {
                bool match = true;
                for (int c = m_grid.Cols.Fixed; c < m_grid.Cols.Count && match; c++)
                {
                    object filter = m_grid[m_row, c];
                    string text = filter == null ? "" : filter.ToString();
                    // Empty filters match everything. A row stays shown only if every non-empty
                    // filter is found in its displayed cell, in any case; for example, the filter
                    // "ab" keeps "xAbc".
                    if (text.Length == 0)
                        continue;
                    string cell = m_grid.GetDataDisplay(r, c);
                    match = cell != null && cell.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
                }
                m_grid.Rows[r].Visible = match;
            }
        }
    }
}
