// Stand-in for ComponentOne FlexGrid's RowCollection and ColumnCollection (C1.Win.C1FlexGrid): the
// grid's rows and columns, the first Fixed of them being the headers that do not scroll.
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
	/// <summary>The grid's rows.</summary>
	public class RowCollection : IEnumerable
	{
		private readonly C1FlexGridBase grid;
		internal readonly List<Row> list = new List<Row>();
		private int fixedCount = 1;

		internal RowCollection(C1FlexGridBase grid)
		{
			this.grid = grid;
			list.Add(new Row(grid));
		}

		public Row this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>Number of rows. A bound grid takes its rows from the data, and ignores this.</summary>
		public int Count
		{
			get { return list.Count; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				if (grid.IsBound)
				{
					return;
				}
				while (list.Count < value)
				{
					list.Add(new Row(grid));
				}
				while (list.Count > value)
				{
					Detach(list.Count - 1);
				}
				grid.LayoutChanged();
			}
		}

		/// <summary>Number of header rows at the top. On a bound grid the data rows stay as they
		/// are and header rows come or go above them.</summary>
		public int Fixed
		{
			get { return fixedCount; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				if (grid.IsBound)
				{
					while (fixedCount < value)
					{
						list.Insert(fixedCount++, new Row(grid));
					}
					while (fixedCount > value)
					{
						Detach(--fixedCount);
					}
				}
				else
				{
					fixedCount = value;
					while (list.Count < value)
					{
						list.Add(new Row(grid));
					}
				}
				grid.LayoutChanged();
			}
		}

		/// <summary>Rows kept in view below the fixed ones while scrolling (the grid freezes none).</summary>
		public int Frozen
		{
			get { return 0; }
		}

		public int IndexOf(Row row)
		{
			return list.IndexOf(row);
		}

		/// <summary>Adds an empty row at the bottom.</summary>
		public Row Add()
		{
			return Insert(list.Count);
		}

		/// <summary>Inserts a row at index; on a bound grid, a new record at that place.</summary>
		public Row Insert(int index)
		{
			if (index < 0 || index > list.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			if (grid.IsBound)
			{
				return grid.InsertRecord(index);
			}
			Row row = new Row(grid);
			list.Insert(index, row);
			grid.LayoutChanged();
			return row;
		}

		/// <summary>Removes the row at index; on a bound grid, its record.</summary>
		public void Remove(int index)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			if (grid.IsBound && index >= fixedCount)
			{
				grid.RemoveRecord(index);
				return;
			}
			if (index < fixedCount)
			{
				fixedCount--;
			}
			Detach(index);
			grid.LayoutChanged();
		}

		internal void Detach(int index)
		{
			Row row = list[index];
			list.RemoveAt(index);
			row.grid = null;
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	/// <summary>The grid's columns.</summary>
	public class ColumnCollection : IEnumerable
	{
		private readonly C1FlexGridBase grid;
		internal readonly List<Column> list = new List<Column>();
		private int fixedCount = 1;

		internal ColumnCollection(C1FlexGridBase grid)
		{
			this.grid = grid;
			list.Add(new Column(grid));
		}

		public Column this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>The column bound to the field of that name (or captioned so), or null.</summary>
		public Column this[string name]
		{
			get
			{
				foreach (Column c in list)
				{
					if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
					{
						return c;
					}
				}
				foreach (Column c in list)
				{
					if (string.Equals(c.Caption, name, StringComparison.OrdinalIgnoreCase))
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>Number of columns; only unbound columns are added or taken from the right.</summary>
		public int Count
		{
			get { return list.Count; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				while (list.Count < value)
				{
					list.Add(new Column(grid));
				}
				while (list.Count > value && list[list.Count - 1].prop == null)
				{
					Detach(list.Count - 1);
				}
				grid.LayoutChanged();
			}
		}

		/// <summary>Number of header columns at the left. On a bound grid the data columns stay as
		/// they are and header columns come or go before them.</summary>
		public int Fixed
		{
			get { return fixedCount; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				if (grid.IsBound)
				{
					while (fixedCount < value)
					{
						list.Insert(fixedCount++, new Column(grid));
					}
					while (fixedCount > value)
					{
						Detach(--fixedCount);
					}
				}
				else
				{
					fixedCount = value;
					while (list.Count < value)
					{
						list.Add(new Column(grid));
					}
				}
				grid.LayoutChanged();
			}
		}

		public int IndexOf(Column col)
		{
			return list.IndexOf(col);
		}

		/// <summary>Adds an unbound column at the right.</summary>
		public Column Add()
		{
			Column col = new Column(grid);
			list.Add(col);
			grid.LayoutChanged();
			return col;
		}

		internal void MoveTo(Column col, int index)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			list.Remove(col);
			list.Insert(index, col);
			grid.LayoutChanged();
		}

		internal void Detach(int index)
		{
			Column col = list[index];
			list.RemoveAt(index);
			col.grid = null;
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
