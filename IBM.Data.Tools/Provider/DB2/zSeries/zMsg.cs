/*
 * Trace function ids of the z/OS procedure provider (ProcedureZ), after the numbers the other
 * functions use.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	internal enum zMsg
	{
		iProcedureGetDbObjectDetails = 950,
		iProcedureGetCreateDDL,
		iProcedureGetGenerateGrantRevokeStatementForPrivileges,
		iProcedureConstructAlterPrivilegesSql,
		iProcedureGetDbObjectDrop,
		iProcedureGetComments,
		iProcedureGetPrepareRoutineCmd
	}
}
