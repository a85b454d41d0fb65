namespace IBM.Data.Tools.Debugger.IDE
{
    using IBM.Data.Tools.Provider.Common;

    /// <summary>
    /// Opens the script designer on a connection with a script in it (the debugger package's
    /// service; ScriptViewHost implements it).
    /// </summary>
    public interface IScriptDesignerLauncher
    {
        void LaunchScriptDesigner(VSConnection connection, string script);
    }
}
