using System;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// What the find dialog asks to be found (SearchEventHandler): the text and how to match it.
	/// </summary>
	public class SearchEventArgs : EventArgs
	{
		public string SearchText;
		public bool MatchCase;

		public SearchEventArgs(string searchText, bool matchCase)
		{
			SearchText = searchText;
			MatchCase = matchCase;
		}
	}
}
