/*
 * Numbers the trace points of the VSTable functions, starting at the fixed value of the first
 * member and rising by one for each member after it, so each id depends on its position in the
 * list.
 */
namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Trace function ids of VSTable, after the numbers the other functions use.
    /// </summary>
    public enum TraceId
    {
        ProviderCommon_VSTable = 865,
        /// <summary>
        /// Each member is one more than the one before: GetComments_1 is 866,
        /// GetDataReaderConstraints is 867, and the last,
        /// generateGrantRevokeStatement_ForPrivileges, is 881. Inserting a member here shifts every
        /// id that follows it.
        /// </summary>
        ProviderCommon_VSTable_GetComments_1,
        ProviderCommon_VSTable_GetDataReaderConstraints,
        ProviderCommon_VSTable_GetDataReaderForeignKeys,
        ProviderCommon_VSTable_GetDataReaderIndexes,
        ProviderCommon_VSTable_GetDataReaderPrimaryKeys,
        ProviderCommon_VSTable_GetDataReaderTriggers,
        ProviderCommon_VSTable_GetDataReaderUniqueKeys,
        ProviderCommon_VSTable_GetXmlDbObjectDetails,
        ProviderCommon_VSTable_GetXmlDbObjectDetailsDeep,
        ProviderCommon_VSTable_generateCreateStatement_ForCheckConstraints,
        ProviderCommon_VSTable_generateCreateStatement_ForForeignKeys,
        ProviderCommon_VSTable_generateCreateStatement_ForIndexes,
        ProviderCommon_VSTable_generateCreateStatement_ForPrimaryKey,
        ProviderCommon_VSTable_generateCreateStatement_ForTrigger,
        ProviderCommon_VSTable_generateCreateStatement_ForUniqueKeys,
        ProviderCommon_VSTable_generateGrantRevokeStatement_ForPrivileges
    }
}
