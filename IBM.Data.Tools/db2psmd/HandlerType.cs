namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// The kind of condition handler an AtException report names (its type attribute).
	/// </summary>
	public enum HandlerType
	{
	}
}
