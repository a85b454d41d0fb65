namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// An interface used to determine if class implements the 
	/// find and replace logic
	/// </summary>
	public interface ISearchable
	{
		/// <summary>
		/// Find and replace dialog
		/// </summary>
		FindDialog FindDialog
		{
			// Read-only, so an implementer decides which dialog instance is shown and callers
			// cannot replace it.
			get;
		}
	}
}
