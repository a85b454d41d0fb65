
namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so reordering shifts the values of
    /// later members.
    /// </summary>
    public enum UserSettings
    {
        STATEMENTSEP,
        StatementSeparator,
        Installation,
        userOptions,
        Section,
        node,
        Setting,
        description,
        DBAccess, Editor, val, name, type,
        FontName, FontSize, Environment, MaxRows, CodeGen, UsePrimaryKeys,
        Settings390, BuildUtility, WLMEnv,
        PrefetchCache, Timeout, ConnectTimeout, MaxRowsToRetrieve, SaveUserInfo,
        CommitAfterRoutineRun, TableTypeFilter
    }
}
