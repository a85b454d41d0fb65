// Stand-in for ComponentOne FlexGrid's C1FlexGridBase and C1FlexGrid (C1.Win.C1FlexGrid): a grid
// control drawn by itself. Rows and columns (the first Fixed of each are headers), cells holding
// values or showing the records of a bound DataTable/DataView, named cell styles, an outline of
// collapsible node rows, selection, in-place editors (text box, list, button) and the events the
// add-in handles. This part holds the grid's properties, its data and its events.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public partial class C1FlexGridBase : ScrollableControl, ISupportInitialize
	{
		private readonly RowCollection rows;
		private readonly ColumnCollection cols;
		private readonly CellStyleCollection styles;
		private readonly GridTree tree;

		private object dataSource;
		private string dataMember = "";
		private IList list;
		private IBindingList bindingList;

		private bool allowAddNew;
		private bool allowDelete;
		private bool allowEditing = true;
		private AllowDraggingEnum allowDragging = AllowDraggingEnum.None;
		private AllowMergingEnum allowMerging = AllowMergingEnum.None;
		private AllowResizingEnum allowResizing = AllowResizingEnum.Columns;
		private AllowSortingEnum allowSorting = AllowSortingEnum.SingleColumn;
		private bool autoResize = true;
		private DrawModeEnum drawMode = DrawModeEnum.Normal;
		private bool extendLastCol;
		private FocusRectEnum focusRect = FocusRectEnum.Light;
		private HighLightEnum highLight = HighLightEnum.WithFocus;
		private KeyActionEnum keyActionEnter = KeyActionEnum.MoveDown;
		private KeyActionEnum keyActionTab = KeyActionEnum.None;
		private SelectionModeEnum selectionMode = SelectionModeEnum.Default;
		private bool showCursor;
		private bool redraw = true;
		private int initCount;

		public event RowColEventHandler AfterDeleteRow;
		public event RowColEventHandler AfterEdit;
		public event RangeEventHandler AfterRowColChange;
		public event RowColEventHandler BeforeDeleteRow;
		public event RowColEventHandler BeforeEdit;
		public event RangeEventHandler BeforeRowColChange;
		public event RangeEventHandler BeforeSelChange;
		public event RowColEventHandler CancelAddRow;
		public event RowColEventHandler CellButtonClick;
		public event RowColEventHandler CellChanged;
		public event EventHandler ChangeEdit;
		public event RowColEventHandler ComboCloseUp;
		public event RowColEventHandler ComboDropDown;
		public event EventHandler EnterCell;
		public event GridChangedEventHandler GridChanged;
		public event GridErrorEventHandler GridError;
		public event KeyPressEditEventHandler KeyPressEdit;
		public event OwnerDrawCellEventHandler OwnerDrawCell;
		public event EventHandler RowColChange;
		public event EventHandler SelChange;
		public event RowColEventHandler SetupEditor;
		public event RowColEventHandler StartEdit;
		public event ValidateEditEventHandler ValidateEdit;

		public C1FlexGridBase()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			styles = new CellStyleCollection(this);
			rows = new RowCollection(this);
			cols = new ColumnCollection(this);
			tree = new GridTree(this);
			BackColor = SystemColors.Window;
			AutoScroll = true;
			TabStop = true;
		}

		public RowCollection Rows
		{
			get { return rows; }
		}

		public ColumnCollection Cols
		{
			get { return cols; }
		}

		public CellStyleCollection Styles
		{
			get { return styles; }
		}

		public GridTree Tree
		{
			get { return tree; }
		}

		/// <summary>Adds a new-record row at the bottom of a bound grid.</summary>
		public bool AllowAddNew
		{
			get { return allowAddNew; }
			set
			{
				allowAddNew = value;
				if (IsBound)
				{
					SyncRows();
				}
			}
		}

		/// <summary>Lets the Delete key remove the selected rows.</summary>
		public bool AllowDelete
		{
			get { return allowDelete; }
			set { allowDelete = value; }
		}

		public AllowDraggingEnum AllowDragging
		{
			get { return allowDragging; }
			set { allowDragging = value; }
		}

		public bool AllowEditing
		{
			get { return allowEditing; }
			set { allowEditing = value; }
		}

		public AllowMergingEnum AllowMerging
		{
			get { return allowMerging; }
			set { allowMerging = value; Invalidate(); }
		}

		public AllowResizingEnum AllowResizing
		{
			get { return allowResizing; }
			set { allowResizing = value; }
		}

		public AllowSortingEnum AllowSorting
		{
			get { return allowSorting; }
			set { allowSorting = value; }
		}

		/// <summary>Sizes the columns to their contents whenever data is bound.</summary>
		public bool AutoResize
		{
			get { return autoResize; }
			set { autoResize = value; }
		}

		public DrawModeEnum DrawMode
		{
			get { return drawMode; }
			set { drawMode = value; Invalidate(); }
		}

		/// <summary>Widens the last column to the grid's right edge.</summary>
		public bool ExtendLastCol
		{
			get { return extendLastCol; }
			set { extendLastCol = value; LayoutChanged(); }
		}

		public FocusRectEnum FocusRect
		{
			get { return focusRect; }
			set { focusRect = value; Invalidate(); }
		}

		public HighLightEnum HighLight
		{
			get { return highLight; }
			set { highLight = value; Invalidate(); }
		}

		public KeyActionEnum KeyActionEnter
		{
			get { return keyActionEnter; }
			set { keyActionEnter = value; }
		}

		public KeyActionEnum KeyActionTab
		{
			get { return keyActionTab; }
			set { keyActionTab = value; }
		}

		public SelectionModeEnum SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				if (cursorRow >= 0 && cursorCol >= 0)
				{
					SetSelection(cursorRow, cursorCol, cursorRow, cursorCol);
				}
			}
		}

		/// <summary>Marks the cursor row in the first fixed column.</summary>
		public bool ShowCursor
		{
			get { return showCursor; }
			set { showCursor = value; Invalidate(); }
		}

		/// <summary>False stops the grid drawing until it is set true again.</summary>
		public bool Redraw
		{
			get { return redraw; }
			set
			{
				redraw = value;
				if (value)
				{
					LayoutChanged();
				}
			}
		}

		public void BeginInit()
		{
			initCount++;
		}

		public void EndInit()
		{
			if (initCount > 0)
			{
				initCount--;
			}
			LayoutChanged();
		}

		// ---------------------------------------------------------------- data binding

		/// <summary>A DataTable, DataView, DataSet (with DataMember) or list whose records the grid
		/// shows, one row each under the fixed rows; null unbinds.</summary>
		public object DataSource
		{
			get { return dataSource; }
			set { SetDataBinding(value, dataMember); }
		}

		/// <summary>The table of a DataSet source (or the name of a DataTable source).</summary>
		public string DataMember
		{
			get { return dataMember; }
			set { SetDataBinding(dataSource, value); }
		}

		internal bool IsBound
		{
			get { return list != null; }
		}

		public void SetDataBinding(object dataSource, string dataMember)
		{
			FinishEditing(false);
			if (bindingList != null)
			{
				bindingList.ListChanged -= OnListChanged;
			}
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? "";
			list = ResolveList(dataSource, this.dataMember);
			bindingList = list as IBindingList;
			if (bindingList != null)
			{
				bindingList.ListChanged += OnListChanged;
			}
			SyncColumns();
			SyncRows();
			if (IsBound && autoResize)
			{
				AutoSizeCols(0);
			}
			cursorRow = cursorCol = -1;
			if (rows.Count > rows.Fixed && cols.Count > cols.Fixed)
			{
				Select(rows.Fixed, cols.Fixed);
			}
			else
			{
				SetSelection(-1, -1, -1, -1);
			}
		}

		private static IList ResolveList(object source, string member)
		{
			if (source == null)
			{
				return null;
			}
			DataSet ds = source as DataSet;
			if (ds != null)
			{
				DataTable t = member.Length > 0 ? ds.Tables[member] : (ds.Tables.Count > 0 ? ds.Tables[0] : null);
				return t == null ? null : t.DefaultView;
			}
			DataTable dt = source as DataTable;
			if (dt != null)
			{
				return dt.DefaultView;
			}
			IListSource ls = source as IListSource;
			if (ls != null)
			{
				return ls.GetList();
			}
			return source as IList;
		}

		private PropertyDescriptorCollection ItemProperties()
		{
			ITypedList typed = list as ITypedList;
			if (typed != null)
			{
				return typed.GetItemProperties(null);
			}
			if (list != null && list.Count > 0 && list[0] != null)
			{
				return TypeDescriptor.GetProperties(list[0]);
			}
			return new PropertyDescriptorCollection(null);
		}

		/// <summary>One column per field of the source after the fixed ones; unbinding removes them.</summary>
		private void SyncColumns()
		{
			for (int i = cols.list.Count - 1; i >= cols.Fixed; i--)
			{
				if (cols.list[i].prop != null || !IsBound)
				{
					cols.Detach(i);
				}
			}
			if (IsBound)
			{
				DataView view = list as DataView;
				int at = cols.Fixed;
				foreach (PropertyDescriptor pd in ItemProperties())
				{
					Column c = new Column(this);
					c.prop = pd;
					c.Name = pd.Name;
					if (view != null && view.Table.Columns.Contains(pd.Name) && view.Table.Columns[pd.Name].Caption != pd.Name)
					{
						c.Caption = view.Table.Columns[pd.Name].Caption;
					}
					cols.list.Insert(at++, c);
				}
			}
		}

		/// <summary>One row per record after the fixed rows, and the new-record row if allowed.</summary>
		private void SyncRows()
		{
			int want = rows.Fixed + (IsBound ? list.Count + (allowAddNew ? 1 : 0) : 0);
			if (!IsBound)
			{
				want = rows.Fixed;
			}
			while (rows.list.Count > want)
			{
				rows.Detach(rows.list.Count - 1);
			}
			while (rows.list.Count < want)
			{
				rows.list.Add(new Row(this));
			}
			LayoutChanged();
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			int f = rows.Fixed;
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					if (e.NewIndex >= 0 && f + e.NewIndex <= rows.list.Count)
					{
						rows.list.Insert(f + e.NewIndex, new Row(this));
					}
					break;
				case ListChangedType.ItemDeleted:
					if (e.NewIndex >= 0 && f + e.NewIndex < rows.list.Count)
					{
						rows.Detach(f + e.NewIndex);
					}
					break;
				case ListChangedType.ItemMoved:
					if (e.OldIndex >= 0 && e.NewIndex >= 0 && f + e.OldIndex < rows.list.Count && f + e.NewIndex < rows.list.Count)
					{
						Row r = rows.list[f + e.OldIndex];
						rows.list.RemoveAt(f + e.OldIndex);
						rows.list.Insert(f + e.NewIndex, r);
					}
					break;
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorDeleted:
				case ListChangedType.PropertyDescriptorChanged:
					SyncColumns();
					break;
			}
			SyncRows();
			if (cursorRow >= rows.Count || cursorCol >= cols.Count)
			{
				SetSelection(Math.Min(cursorRow, rows.Count - 1), Math.Min(cursorCol, cols.Count - 1),
					Math.Min(cursorRow, rows.Count - 1), Math.Min(cursorCol, cols.Count - 1));
			}
			OnGridChanged(-1, -1);
		}

		/// <summary>The record shown in row r, or null for a header, unbound or new-record row.</summary>
		private object RecordAt(int r)
		{
			int i = r - rows.Fixed;
			if (!IsBound || i < 0 || i >= list.Count)
			{
				return null;
			}
			return list[i];
		}

		internal bool IsNewRecordRow(int r)
		{
			return IsBound && allowAddNew && r == rows.Fixed + list.Count;
		}

		internal Row InsertRecord(int index)
		{
			DataView view = list as DataView;
			if (view == null || index < rows.Fixed)
			{
				throw new NotSupportedException("Rows of this data source are added through the source.");
			}
			DataRow dr = view.Table.NewRow();
			view.Table.Rows.InsertAt(dr, Math.Min(index - rows.Fixed, view.Table.Rows.Count));
			return rows[Math.Min(index, rows.Count - 1)];
		}

		internal void RemoveRecord(int index)
		{
			int i = index - rows.Fixed;
			if (i >= list.Count)
			{
				return;
			}
			list.RemoveAt(i);
		}

		/// <summary>The value of the cell at row r, column c. Bound cells read and write the
		/// record's field; a value for the new-record row adds a record first. The first fixed
		/// row holds the captions.</summary>
		public object this[int r, int c]
		{
			get
			{
				Row row = rows[r];
				Column column = cols[c];
				if (r < rows.Fixed)
				{
					object v;
					if (row.values.TryGetValue(column, out v))
					{
						return v;
					}
					return r == 0 && column.Caption.Length > 0 ? column.Caption : null;
				}
				if (column.prop != null)
				{
					object item = RecordAt(r);
					if (item != null)
					{
						return column.prop.GetValue(item);
					}
					return null;
				}
				object value;
				row.values.TryGetValue(column, out value);
				return value;
			}
			set
			{
				Row row = rows[r];
				Column column = cols[c];
				if (r == 0 && r < rows.Fixed && column.prop != null)
				{
					column.Caption = value == null ? "" : value.ToString();
				}
				else if (r >= rows.Fixed && column.prop != null)
				{
					object item = RecordAt(r);
					if (item == null && IsNewRecordRow(r))
					{
						item = AddRecord();
					}
					if (item == null)
					{
						return;
					}
					DataRowView drv = item as DataRowView;
					if (drv != null)
					{
						drv.Row[column.prop.Name] = value ?? DBNull.Value;
					}
					else
					{
						column.prop.SetValue(item, value);
					}
				}
				else
				{
					row.values[column] = value;
				}
				Invalidate();
				OnCellChanged(r, c);
			}
		}

		private object AddRecord()
		{
			DataView view = list as DataView;
			if (view != null)
			{
				DataRowView drv = view.AddNew();
				drv.EndEdit();
				return drv;
			}
			if (bindingList != null && bindingList.AllowNew)
			{
				object item = bindingList.AddNew();
				IEditableObject ed = item as IEditableObject;
				if (ed != null)
				{
					ed.EndEdit();
				}
				return item;
			}
			return null;
		}

		/// <summary>The text a cell shows: its value through the column's DataMap or Format.</summary>
		public string GetDataDisplay(int r, int c)
		{
			object v = this[r, c];
			if (v == null || v == DBNull.Value)
			{
				return "";
			}
			Column column = cols[c];
			if (r >= rows.Fixed)
			{
				if (column.DataMap != null && column.DataMap.Contains(v))
				{
					object shown = column.DataMap[v];
					return shown == null ? "" : shown.ToString();
				}
				IFormattable f = v as IFormattable;
				if (f != null && !string.IsNullOrEmpty(column.Format))
				{
					return f.ToString(column.Format, null);
				}
			}
			return v.ToString();
		}

		/// <summary>Empties the grid's own cells: values, cell styles and pictures of every row.</summary>
		public void Clear()
		{
			FinishEditing(false);
			foreach (Row r in rows.list)
			{
				r.values.Clear();
				r.cellStyles.Clear();
				r.images.Clear();
			}
			Invalidate();
		}

		public void SetCellStyle(int r, int c, CellStyle style)
		{
			Row row = rows[r];
			Column column = cols[c];
			if (style == null)
			{
				row.cellStyles.Remove(column);
			}
			else
			{
				row.cellStyles[column] = style;
			}
			Invalidate();
		}

		internal void SetCellImage(int r, int c, Image image)
		{
			Row row = rows[r];
			Column column = cols[c];
			if (image == null)
			{
				row.images.Remove(column);
			}
			else
			{
				row.images[column] = image;
			}
			Invalidate();
		}

		public CellRange GetCellRange(int r, int c)
		{
			if (r < 0 || r >= rows.Count)
			{
				throw new ArgumentOutOfRangeException("r");
			}
			if (c < 0 || c >= cols.Count)
			{
				throw new ArgumentOutOfRangeException("c");
			}
			return new CellRange(this, r, c, r, c);
		}

		/// <summary>The selected cells as text: cells split by tabs, rows by new lines. Setting it
		/// writes such text into the cells from the cursor on.</summary>
		public string Clip
		{
			get
			{
				if (cursorRow < 0 || cursorCol < 0)
				{
					return "";
				}
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int r = SelTop; r <= SelBottom; r++)
				{
					if (r > SelTop)
					{
						sb.Append("\r\n");
					}
					for (int c = SelLeft; c <= SelRight; c++)
					{
						if (c > SelLeft)
						{
							sb.Append('\t');
						}
						sb.Append(GetDataDisplay(r, c));
					}
				}
				return sb.ToString();
			}
			set
			{
				if (cursorRow < 0 || cursorCol < 0)
				{
					return;
				}
				string[] lines = (value ?? "").Replace("\r\n", "\n").Split('\n');
				for (int i = 0; i < lines.Length && SelTop + i < rows.Count; i++)
				{
					string[] cells = lines[i].Split('\t');
					for (int j = 0; j < cells.Length && SelLeft + j < cols.Count; j++)
					{
						this[SelTop + i, SelLeft + j] = ConvertText(SelTop + i, SelLeft + j, cells[j]);
					}
				}
			}
		}

		/// <summary>Text typed into a cell as a value of the cell's type: "" is DBNull for a bound
		/// field of another type than string; a DataMap text gives its key.</summary>
		internal object ConvertText(int r, int c, string text)
		{
			Column column = cols[c];
			if (column.DataMap != null)
			{
				foreach (DictionaryEntry de in column.DataMap)
				{
					if (de.Value != null && de.Value.ToString() == text)
					{
						return de.Key;
					}
				}
			}
			Type t = column.DataType;
			if (t == null || r < rows.Fixed || t == typeof(string) || t == typeof(object))
			{
				return text;
			}
			if (text == null || text.Length == 0)
			{
				return DBNull.Value;
			}
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			if (u == typeof(Guid))
			{
				return new Guid(text);
			}
			return Convert.ChangeType(text, u, System.Globalization.CultureInfo.CurrentCulture);
		}

		// ---------------------------------------------------------------- files

		/// <summary>Writes the visible cells as comma-separated text, a line per row.</summary>
		public void SaveGrid(string fileName, FileFormatEnum format)
		{
			// The format argument is never read here, so every call writes comma-separated text in
			// UTF-8, whatever FileFormatEnum value is passed. C1FlexGrid instead writes the kind
			// of file that value names, for example tab-separated text for TextTab.
			using (System.IO.StreamWriter w = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.UTF8))
			{
				for (int r = 0; r < rows.Count; r++)
				{
					if (!rows[r].Visible)
					{
						continue;
					}
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					bool first = true;
					for (int c = 0; c < cols.Count; c++)
					{
						if (!cols[c].Visible)
						{
							continue;
						}
						if (!first)
						{
							sb.Append(',');
						}
						first = false;
						string s = GetDataDisplay(r, c);
						if (s.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
						{
							s = "\"" + s.Replace("\"", "\"\"") + "\"";
						}
						sb.Append(s);
					}
					w.WriteLine(sb.ToString());
				}
			}
		}

		/// <summary>Reads comma-separated text into the grid, unbinding it: a row per line, a
		/// column per field; the first lines fill the fixed rows.</summary>
		public void LoadGrid(string fileName, FileFormatEnum format)
		{
			// The format argument is ignored here too, so the file is always parsed as
			// comma-separated text with quoted fields. C1FlexGrid instead reads the file in the
			// format its FileFormatEnum argument names.
			ArrayList lines = new ArrayList();
			int width = 0;
			using (System.IO.StreamReader rd = new System.IO.StreamReader(fileName))
			{
				string line;
				while ((line = rd.ReadLine()) != null)
				{
					ArrayList fields = new ArrayList();
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					bool quoted = false;
					for (int i = 0; ; i++)
					{
						if (i == line.Length)
						{
							if (!quoted)
							{
								break;
							}
							string next = rd.ReadLine();
							if (next == null)
							{
								break;
							}
							sb.Append("\r\n");
							line = line + "\n" + next;
							continue;
						}
						char ch = line[i];
						if (quoted)
						{
							if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"')
							{
								sb.Append('"');
								i++;
							}
							else if (ch == '"')
							{
								quoted = false;
							}
							else if (ch != '\n')
							{
								sb.Append(ch);
							}
						}
						else if (ch == '"')
						{
							quoted = true;
						}
						else if (ch == ',')
						{
							fields.Add(sb.ToString());
							sb.Length = 0;
						}
						else
						{
							sb.Append(ch);
						}
					}
					fields.Add(sb.ToString());
					width = Math.Max(width, fields.Count);
					lines.Add(fields);
				}
			}
			SetDataBinding(null, "");
			Clear();
			rows.Count = Math.Max(lines.Count, rows.Fixed);
			cols.Count = Math.Max(width + cols.Fixed, cols.Fixed);
			int firstCol = cols.Count - width;
			for (int r = 0; r < lines.Count; r++)
			{
				ArrayList fields = (ArrayList) lines[r];
				for (int c = 0; c < fields.Count; c++)
				{
					rows[r].values[cols[firstCol + c]] = fields[c];
				}
			}
			LayoutChanged();
		}

		// ---------------------------------------------------------------- events

		protected virtual void OnCellChanged(int r, int c)
		{
			if (CellChanged != null)
			{
				CellChanged(this, new RowColEventArgs(r, c));
			}
			OnGridChanged(r, c);
		}

		protected virtual void OnGridChanged(int r, int c)
		{
			if (GridChanged != null)
			{
				GridChanged(this, new GridChangedEventArgs(r, c));
			}
		}

		private bool Raise(RowColEventHandler handler, int r, int c)
		{
			if (handler == null)
			{
				return true;
			}
			RowColEventArgs e = new RowColEventArgs(r, c);
			handler(this, e);
			return !e.Cancel;
		}

		/// <summary>Reports an error writing a cell; true when a handler took care of it.</summary>
		private bool RaiseGridError(int r, int c, Exception ex)
		{
			GridErrorEventArgs e = new GridErrorEventArgs(r, c, ex);
			if (GridError != null)
			{
				GridError(this, e);
			}
			return e.Handled;
		}
	}

	/// <summary>The grid control the add-in places on its forms.</summary>
	public class C1FlexGrid : C1FlexGridBase
	{
		public C1FlexGrid()
		{
		}
	}
}
