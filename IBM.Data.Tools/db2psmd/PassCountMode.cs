namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// How a breakpoint's pass count is compared; the debug engine passes it with each breakpoint
	/// command.
	/// </summary>
	public enum PassCountMode
	{
	}
}
