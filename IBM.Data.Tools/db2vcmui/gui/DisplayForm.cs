namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// How the XML pattern generator writes the steps of an XPath pattern: abbreviated
	/// ("a/b[2]/@c", "text()") or, with isVerbose, with their axes ("child::a/child::b[position()=2]/
	/// attribute::c", "child::text()"). isVerbose is shared by every pattern panel.
	/// </summary>
	public static class DisplayForm
	{
		public static bool isVerbose;

		public static string GetElementName(string prefix, string name)
		{
			return (isVerbose ? "child::" : "") + prefix + name;
		}

		public static string GetPositionName(int position)
		{
			return (isVerbose ? "position()=" : "") + position.ToString();
		}

		public static string GetTextName()
		{
			return isVerbose ? "child::text()" : "text()";
		}

		public static string GetAttrName(string name)
		{
			return (isVerbose ? "attribute::" : "@") + name;
		}
	}
}
