namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// A search with the text that replaces what is found (ReplaceEventHandler).
	/// </summary>
	public class ReplaceEventArgs : SearchEventArgs
	{
		public string ReplaceText;

		public ReplaceEventArgs(string searchText, bool matchCase, string replaceText)
			: base(searchText, matchCase)
		{
			ReplaceText = replaceText;
		}
	}
}
