namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// The RESULT the PSMD session procedures return.
	/// </summary>
	public enum ResultCodes
	{
		OK,
		FAILED,
		INVALID,
		NOTFOUND,
		DUPLICATE,
		NOMEMORY,
		TIMEOUT
	}
}
