namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// The boolean operator (and, or) the XML pattern generator joins predicates of a pattern
	/// with; the generator keeps one, and none of its menus changes it yet.
	/// </summary>
	public class BooleanOp
	{
	}
}
