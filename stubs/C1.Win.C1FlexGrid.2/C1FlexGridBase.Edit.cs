// Stand-in for ComponentOne FlexGrid's C1FlexGridBase (C1.Win.C1FlexGrid), continued: editing a
// cell in place with a text box, a list (ComboList or DataMap), the column's own Editor or a check
// box, and the events of an edit: BeforeEdit, StartEdit, SetupEditor, KeyPressEdit, ChangeEdit,
// ComboDropDown, ComboCloseUp, ValidateEdit, AfterEdit and CancelAddRow. Focus moving between the
// grid and its editor stays in the grid: it raises no Enter of the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public partial class C1FlexGridBase
	{
		private Control editor;
		private bool ownEditor;
		private bool editing;
		private bool finishing;
		private int editRow = -1;
		private int editCol = -1;
		private bool editorFocusing;

		/// <summary>The control editing the cursor cell, or null while no cell is edited.</summary>
		public Control Editor
		{
			get { return editing ? editor : null; }
		}

		private bool CanEdit(int r, int c)
		{
			if (!allowEditing || r < rows.Fixed || c < cols.Fixed || r >= rows.Count || c >= cols.Count)
			{
				return false;
			}
			Column column = cols[c];
			if (!rows[r].AllowEditing || !column.AllowEditing)
			{
				return false;
			}
			if (column.prop != null && (column.prop.IsReadOnly || (RecordAt(r) == null && !IsNewRecordRow(r))))
			{
				return false;
			}
			return true;
		}

		private bool IsBoolCell(int r, int c)
		{
			Type t = cols[c].DataType;
			return r >= rows.Fixed && c >= cols.Fixed && (t == typeof(bool) || t == typeof(bool?)) && cols[c].DataMap == null;
		}

		/// <summary>Whether the cell shows a button raising CellButtonClick ("..." or "|...").</summary>
		private bool HasButton(int r, int c)
		{
			return LookAt(r, c, null).ComboList.TrimStart('|') == "..." && CanEdit(r, c);
		}

		/// <summary>The texts the cell's editor offers to pick from, or null for none.</summary>
		private string[] ComboItems(int r, int c)
		{
			if (r < rows.Fixed || c < cols.Fixed)
			{
				return null;
			}
			IDictionary map = cols[c].DataMap;
			if (map != null)
			{
				List<string> texts = new List<string>();
				foreach (DictionaryEntry de in map)
				{
					texts.Add(de.Value == null ? "" : de.Value.ToString());
				}
				return texts.ToArray();
			}
			string list = LookAt(r, c, null).ComboList;
			if (list.TrimStart('|') == "...")
			{
				return null;
			}
			string[] items = list.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			return items.Length == 0 ? null : items;
		}

		/// <summary>Opens the editor on the cell, with first typed into it; true if it opened.</summary>
		private bool StartEditing(int r, int c, char? first, bool dropDown)
		{
			if (editing || !CanEdit(r, c))
			{
				return false;
			}
			if (!Raise(BeforeEdit, r, c) || !Raise(StartEdit, r, c))
			{
				return false;
			}
			Look look = LookAt(r, c, null);
			string list = look.ComboList;
			if (list == "...")
			{
				return false;
			}
			string[] items = ComboItems(r, c);
			Control ed;
			ownEditor = true;
			if (cols[c].Editor != null)
			{
				ed = cols[c].Editor;
				ownEditor = false;
			}
			else if (items != null)
			{
				ComboBox cb = new ComboBox();
				cb.DropDownStyle = list.StartsWith("|") && cols[c].DataMap == null ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
				cb.Items.AddRange(items);
				cb.DropDown += OnEditorDropDown;
				cb.DropDownClosed += OnEditorDropDownClosed;
				cb.SelectedIndexChanged += OnEditorChanged;
				ed = cb;
			}
			else
			{
				TextBox tb = new TextBox();
				tb.BorderStyle = BorderStyle.None;
				ed = tb;
			}
			ed.Font = look.Font;
			editor = ed;
			editing = true;
			editRow = r;
			editCol = c;
			SetEditorText(GetDataDisplay(r, c));
			Raise(SetupEditor, r, c);
			if (first.HasValue)
			{
				SetEditorText(first.Value.ToString());
			}
			ed.TextChanged += OnEditorChanged;
			ed.PreviewKeyDown += OnEditorPreviewKeyDown;
			ed.KeyDown += OnEditorKeyDown;
			ed.KeyPress += OnEditorKeyPress;
			ed.Leave += OnEditorLeave;
			Controls.Add(ed);
			PlaceEditor();
			ed.Visible = true;
			ed.BringToFront();
			editorFocusing = true;
			ed.Focus();
			editorFocusing = false;
			TextBoxBase tbb = ed as TextBoxBase;
			if (tbb != null)
			{
				tbb.SelectionStart = tbb.TextLength;
			}
			ComboBox combo = ed as ComboBox;
			if (dropDown && combo != null)
			{
				combo.DroppedDown = true;
			}
			Invalidate();
			return true;
		}

		private void SetEditorText(string text)
		{
			ComboBox cb = editor as ComboBox;
			if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDownList)
			{
				int i = cb.FindStringExact(text ?? "");
				if (i < 0 && text != null && text.Length == 1)
				{
					i = cb.FindString(text);
				}
				cb.SelectedIndex = i;
				return;
			}
			editor.Text = text ?? "";
		}

		/// <summary>Lays the editor over its cell, leaving room for the cell's button.</summary>
		private void PlaceEditor()
		{
			if (!editing || editor == null)
			{
				return;
			}
			Rectangle rc = GetCellRect(editRow, editCol, false);
			if (HasButton(editRow, editCol))
			{
				rc.Width -= ButtonWidth + 1;
			}
			if (editor is TextBox)
			{
				rc = Rectangle.Inflate(rc, -2, 0);
				int h = editor.Height;
				rc.Y += Math.Max(0, (rc.Height - h) / 2);
				rc.Height = Math.Min(h, rc.Height);
			}
			editor.Bounds = rc;
		}

		/// <summary>Closes the editor. Committing raises ValidateEdit (whose Cancel keeps the editor
		/// open), writes the text as the cell's value unless the handler already wrote one, and
		/// raises AfterEdit; an error writing the value raises GridError and keeps the editor open.
		/// True once the editor is closed.</summary>
		private bool FinishEditing(bool commit)
		{
			if (!editing)
			{
				return true;
			}
			if (finishing)
			{
				return false;
			}
			finishing = true;
			try
			{
				int r = editRow;
				int c = editCol;
				if (commit)
				{
					object before = this[r, c];
					if (ValidateEdit != null)
					{
						ValidateEditEventArgs e = new ValidateEditEventArgs(r, c);
						ValidateEdit(this, e);
						if (e.Cancel)
						{
							editor.Focus();
							return false;
						}
					}
					if (Equals(before, this[r, c]))
					{
						string text = editor.Text ?? "";
						if (text != GetDataDisplay(r, c))
						{
							try
							{
								this[r, c] = ConvertText(r, c, text);
							}
							catch (Exception ex)
							{
								if (!RaiseGridError(r, c, ex))
								{
									MessageBox.Show(this, ex.Message, Text);
								}
								editor.Focus();
								return false;
							}
						}
					}
				}
				CloseEditor();
				if (commit)
				{
					Raise(AfterEdit, r, c);
				}
				else if (IsNewRecordRow(r))
				{
					Raise(CancelAddRow, r, c);
				}
				return true;
			}
			finally
			{
				finishing = false;
			}
		}

		private void CloseEditor()
		{
			Control ed = editor;
			bool hadFocus = ed.ContainsFocus;
			editing = false;
			editor = null;
			ed.TextChanged -= OnEditorChanged;
			ed.PreviewKeyDown -= OnEditorPreviewKeyDown;
			ed.KeyDown -= OnEditorKeyDown;
			ed.KeyPress -= OnEditorKeyPress;
			ed.Leave -= OnEditorLeave;
			ed.Visible = false;
			Controls.Remove(ed);
			if (ownEditor)
			{
				ed.Dispose();
			}
			if (hadFocus)
			{
				editorFocusing = true;
				Focus();
				editorFocusing = false;
			}
			Invalidate();
		}

		/// <summary>Windows raises no Enter of the grid when the focus moves between the grid and its
		/// editor; Mono's Windows Forms does (a handler moving the cursor then closes the edit), so
		/// that one is not raised.</summary>
		protected override void OnEnter(EventArgs e)
		{
			if (!editorFocusing)
			{
				base.OnEnter(e);
			}
		}

		/// <summary>Turns a check box cell over, with the events of an edit (Editor stays null).</summary>
		private void ToggleBool(int r, int c)
		{
			if (!CanEdit(r, c) || !FinishEditing(true) || !Raise(BeforeEdit, r, c) || !Raise(StartEdit, r, c))
			{
				return;
			}
			if (ValidateEdit != null)
			{
				ValidateEditEventArgs e = new ValidateEditEventArgs(r, c);
				ValidateEdit(this, e);
				if (e.Cancel)
				{
					return;
				}
			}
			object v = this[r, c];
			try
			{
				this[r, c] = !(v is bool && (bool) v);
			}
			catch (Exception ex)
			{
				if (!RaiseGridError(r, c, ex))
				{
					MessageBox.Show(this, ex.Message, Text);
				}
				return;
			}
			Raise(AfterEdit, r, c);
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			if (editing && ChangeEdit != null)
			{
				ChangeEdit(this, EventArgs.Empty);
			}
		}

		private void OnEditorDropDown(object sender, EventArgs e)
		{
			if (editing)
			{
				Raise(ComboDropDown, editRow, editCol);
			}
		}

		private void OnEditorDropDownClosed(object sender, EventArgs e)
		{
			if (editing)
			{
				Raise(ComboCloseUp, editRow, editCol);
			}
		}

		private void OnEditorPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.IsInputKey = true;
			}
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if (!editing)
			{
				return;
			}
			ComboBox cb = editor as ComboBox;
			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					FinishEditing(false);
					break;
				case Keys.Enter:
					if (cb != null && cb.DroppedDown)
					{
						return;
					}
					e.Handled = true;
					if (FinishEditing(true))
					{
						KeyAction(keyActionEnter, false);
					}
					break;
				case Keys.Tab:
					e.Handled = true;
					if (FinishEditing(true))
					{
						KeyAction(keyActionTab, e.Shift);
					}
					break;
				case Keys.Up:
				case Keys.Down:
					if (cb == null && editor is TextBox)
					{
						e.Handled = true;
						if (FinishEditing(true))
						{
							MoveCursor(NextRow(cursorRow, e.KeyCode == Keys.Up ? -1 : 1), cursorCol, false, true);
						}
					}
					break;
			}
		}

		private void OnEditorKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r' || e.KeyChar == '\t' || e.KeyChar == (char) 27)
			{
				e.Handled = true;
				return;
			}
			if (editing && KeyPressEdit != null)
			{
				KeyPressEditEventArgs k = new KeyPressEditEventArgs(editRow, editCol, e.KeyChar);
				KeyPressEdit(this, k);
				e.Handled = k.Handled;
			}
		}

		private void OnEditorLeave(object sender, EventArgs e)
		{
			if (editing && !finishing)
			{
				FinishEditing(true);
			}
		}
	}
}
