namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// the delegate search events.
	/// </summary>
	public delegate void SearchEventHandler(object sender, SearchEventArgs e);
}
