// Stand-in for ComponentOne FlexGrid's enumerations (C1.Win.C1FlexGrid): only the values the add-in
// names, and the default each property starts from.

namespace C1.Win.C1FlexGrid
{
	/// <summary>Whether columns or rows may be dragged to new places (the grid never drags).</summary>
	public enum AllowDraggingEnum
	{
		None
	}

	/// <summary>How cells merge: not at all, equal neighbours, or node captions over empty cells.</summary>
	public enum AllowMergingEnum
	{
		None,
		Free,
		Nodes
	}

	/// <summary>What the user may resize with the mouse on the fixed cells' edges.</summary>
	public enum AllowResizingEnum
	{
		None,
		Columns,
		Both
	}

	/// <summary>What a click on a column header sorts by.</summary>
	public enum AllowSortingEnum
	{
		None,
		SingleColumn,
		MultiColumn
	}

	/// <summary>Which cell edges a border draws.</summary>
	public enum BorderDirEnum
	{
		Both,
		Vertical
	}

	/// <summary>How a cell's border is drawn.</summary>
	public enum BorderStyleEnum
	{
		None,
		Flat,
		Raised
	}

	/// <summary>Whether the grid raises OwnerDrawCell before drawing each cell.</summary>
	public enum DrawModeEnum
	{
		Normal,
		OwnerDraw
	}

	/// <summary>File formats of LoadGrid and SaveGrid.</summary>
	public enum FileFormatEnum
	{
		TextComma
	}

	/// <summary>Whether a dotted frame marks the cursor cell.</summary>
	public enum FocusRectEnum
	{
		None,
		Light
	}

	/// <summary>When the selection is painted highlighted.</summary>
	public enum HighLightEnum
	{
		Always,
		WithFocus
	}

	/// <summary>Where the cursor goes on Tab or Enter.</summary>
	public enum KeyActionEnum
	{
		None,
		MoveDown,
		MoveAcross,
		MoveAcrossOut
	}

	/// <summary>What a click or a drag selects.</summary>
	public enum SelectionModeEnum
	{
		Default,
		Cell,
		Row
	}

	/// <summary>Text alignment in a cell: General puts numbers right and text left.</summary>
	public enum TextAlignEnum
	{
		GeneralCenter,
		LeftCenter
	}
}
