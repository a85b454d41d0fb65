// Stand-in for ComponentOne FlexGrid's CellStyle, CellBorder and CellStyleCollection
// (C1.Win.C1FlexGrid): named styles whose unset attributes come from the styles below them.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
	/// <summary>How a style draws a cell's border; unset fields come from the style below.</summary>
	public class CellBorder
	{
		internal BorderStyleEnum? style;
		internal BorderDirEnum? direction;
		private readonly CellStyle owner;

		internal CellBorder(CellStyle owner)
		{
			this.owner = owner;
		}

		public BorderStyleEnum Style
		{
			get { return owner.Resolve(s => s.Border.style, BorderStyleEnum.Flat); }
			set { style = value; owner.Changed(); }
		}

		public BorderDirEnum Direction
		{
			get { return owner.Resolve(s => s.Border.direction, BorderDirEnum.Both); }
			set { direction = value; owner.Changed(); }
		}
	}

	/// <summary>A named set of cell attributes. A cell takes each attribute from its own style,
	/// then its row's, its column's, then the Fixed or Normal style.</summary>
	public class CellStyle
	{
		private readonly string name;
		internal CellStyleCollection owner;
		internal Color? backColor;
		internal Color? foreColor;
		internal TextAlignEnum? textAlign;
		internal bool? wordWrap;
		internal string comboList;
		internal Font font;
		private readonly CellBorder border;

		internal CellStyle(CellStyleCollection owner, string name)
		{
			this.owner = owner;
			this.name = name;
			border = new CellBorder(this);
		}

		public string Name
		{
			get { return name; }
		}

		public Color BackColor
		{
			get { return Resolve(s => s.backColor, SystemColors.Window); }
			set { backColor = value; Changed(); }
		}

		public Color ForeColor
		{
			get { return Resolve(s => s.foreColor, SystemColors.WindowText); }
			set { foreColor = value; Changed(); }
		}

		public TextAlignEnum TextAlign
		{
			get { return Resolve(s => s.textAlign, TextAlignEnum.GeneralCenter); }
			set { textAlign = value; Changed(); }
		}

		public bool WordWrap
		{
			get { return Resolve(s => s.wordWrap, false); }
			set { wordWrap = value; Changed(); }
		}

		/// <summary>The editor of the cells: "" a text box, "a|b|c" a list to pick from, a leading
		/// "|" lets the user type too, and "..." (or "|...") adds a button raising
		/// CellButtonClick.</summary>
		public string ComboList
		{
			get { return ResolveRef(s => s.comboList) ?? ""; }
			set { comboList = value; Changed(); }
		}

		public CellBorder Border
		{
			get { return border; }
		}

		internal Font Font
		{
			get { return ResolveRef(s => s.font); }
		}

		/// <summary>The style whose attributes this one falls back on: Normal for every other
		/// style.</summary>
		internal CellStyle Parent
		{
			get
			{
				if (owner == null || ReferenceEquals(this, owner.Normal))
				{
					return null;
				}
				return owner.Normal;
			}
		}

		internal T Resolve<T>(Func<CellStyle, T?> get, T fallback) where T : struct
		{
			for (CellStyle s = this; s != null; s = s.Parent)
			{
				T? v = get(s);
				if (v.HasValue)
				{
					return v.Value;
				}
			}
			return fallback;
		}

		internal T ResolveRef<T>(Func<CellStyle, T> get) where T : class
		{
			for (CellStyle s = this; s != null; s = s.Parent)
			{
				T v = get(s);
				if (v != null)
				{
					return v;
				}
			}
			return null;
		}

		internal void Changed()
		{
			if (owner != null)
			{
				owner.OnChanged();
			}
		}
	}

	/// <summary>The grid's named styles. Normal, Fixed, Highlight, Focus and EmptyArea always
	/// stand; Add makes the others.</summary>
	public class CellStyleCollection
	{
		private readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);
		private readonly C1FlexGridBase grid;
		private readonly CellStyle normal;

		internal CellStyleCollection(C1FlexGridBase grid)
		{
			this.grid = grid;
			normal = Add("Normal");
			normal.backColor = SystemColors.Window;
			normal.foreColor = SystemColors.WindowText;
			normal.textAlign = TextAlignEnum.GeneralCenter;
			normal.wordWrap = false;
			normal.Border.style = BorderStyleEnum.Flat;
			normal.Border.direction = BorderDirEnum.Both;
			CellStyle s = Add("Fixed");
			s.backColor = SystemColors.Control;
			s.foreColor = SystemColors.ControlText;
			s = Add("Highlight");
			s.backColor = SystemColors.Highlight;
			s.foreColor = SystemColors.HighlightText;
			Add("Focus");
			s = Add("EmptyArea");
			s.backColor = SystemColors.AppWorkspace;
		}

		public CellStyle Normal
		{
			get { return normal; }
		}

		/// <summary>The style of that name, or null when there is none.</summary>
		public CellStyle this[string name]
		{
			get
			{
				CellStyle s;
				styles.TryGetValue(name, out s);
				return s;
			}
		}

		/// <summary>Makes a style of that name; a name that stands already gives its style.</summary>
		public CellStyle Add(string name)
		{
			CellStyle s = this[name];
			if (s == null)
			{
				s = new CellStyle(this, name);
				styles.Add(name, s);
			}
			return s;
		}

		internal void OnChanged()
		{
			if (grid != null)
			{
				grid.Invalidate();
			}
		}
	}
}
