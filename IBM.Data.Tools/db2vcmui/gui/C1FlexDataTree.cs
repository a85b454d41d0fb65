namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// A FlexGrid bound to one table of a DataSet; a grid widget lays out its columns (captions,
	/// formats, data maps) when it is bound.
	/// </summary>
	public class C1FlexDataTree : C1.Win.C1FlexGrid.C1FlexGrid
	{
	}
}
