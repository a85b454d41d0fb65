namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// The kind of routine a debug session names (stored procedure, function, statement, trigger);
	/// reports carry it by name.
	/// </summary>
	public enum RoutineType
	{
		UNKNOWN,
		SP,
		UDF,
		STMT,
		TRG
	}
}
