namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// The data type of a routine variable, as a VarDefine report gives it (its type attribute).
    /// </summary>
    public enum VariableType
    {
    }
}
