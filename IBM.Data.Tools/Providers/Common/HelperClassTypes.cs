namespace IBM.Data.Tools.Providers.Common
{
    /// <summary>
    /// The trace ids of the classes that trace through VsaiDB2Trace.FncData as
    /// (int)HelperClassTypes.X (the view designer and its task listener).
    /// </summary>
    public enum HelperClassTypes
    {
        SQLViewDesigner = 1,
        SQLViewDesignerTaskListener
    }

    /// <summary>
    /// The kinds of trace record FncData writes, as (int)MessageFileType.X.
    /// </summary>
    public enum MessageFileType
    {
        WayPoint = 1
    }
}
