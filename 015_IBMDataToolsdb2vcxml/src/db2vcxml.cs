/*
 * Supplies fixed name sets as enums and ten integer priority constants, with no behavior of its
 * own.
 */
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

    /// <summary>
    /// ToString returns each member's exact spelling and case.
    /// </summary>
    public enum UserUIElem
    {
        UserUI, DataConnections, action, assemblyName, name, menu, ID, Folder,
        weight, type, shortcut, seperator, propertiesObject, current, enableMenu,
        validate, initMethod, displayName, treeNodeObject, maxPreloadLevel, loadMethod,
        dragDropHandler, labelEditHandler, nodeClickHandler
    }

    /// <summary>
    /// Const values are compiled into callers; levels step down by one from Level10.
    /// </summary>
    internal struct PriorityLevels { public const int Level10 = 10, Level9 = 9, Level8 = 8, Level7 = 7, Level6 = 6, Level5 = 5, Level4 = 4, Level3 = 3, Level2 = 2, Level1 = 1; }
}
