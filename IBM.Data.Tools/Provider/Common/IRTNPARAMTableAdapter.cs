namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// The adapter of the routine parameters' table.
    /// </summary>
    public interface IRTNPARAMTableAdapter
    {
    }
}
