/*
 * Offers four fixed task status values, each a shared instance tied to a resource id; the private
 * constructor stops any other values being made.
 */
namespace IBM.Data.Tools.Debugger
{
  /// <summary>
  /// This class implements typesafe enums for various task status.
  /// </summary>
  public class TaskStatus
  {
    static public TaskStatus Pending = new TaskStatus(ResourceIDs.TaskStatusPending);
    static public TaskStatus Running = new TaskStatus(ResourceIDs.TaskStatusRunning);
    static public TaskStatus Completed = new TaskStatus(ResourceIDs.TaskStatusCompleted);
    static public TaskStatus Cancelled = new TaskStatus(ResourceIDs.TaskStatusCancelled);

    private ResourceID m_status;
    private TaskStatus(ResourceID status)
    {
      m_status = status;
    }

    public string Label
    {
      get
      {
        // The text is loaded from the resource on first use, so Label and ToString return the same
        // string.
        return m_status.ToString();
      }
    }

    public override string ToString()
    {
      return m_status.ToString();
    }
  }

}
