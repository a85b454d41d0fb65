
namespace IBM.Data.Tools.db2vcxml
{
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
}
