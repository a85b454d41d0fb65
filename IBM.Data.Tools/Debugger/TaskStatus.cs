/*
 * Holds a fixed set of four shared status objects, each wrapping a resource ID for its display
 * text. The private constructor allows no other instances, so statuses are compared by reference,
 * as the tasks do with ==.
 */
namespace IBM.Data.Tools.Debugger
{
  public class TaskStatus
  {
    public static TaskStatus Pending    = new TaskStatus(ResourceIDs.TaskStatusPending);
    public static TaskStatus Running    = new TaskStatus(ResourceIDs.TaskStatusRunning);
    public static TaskStatus Completed  = new TaskStatus(ResourceIDs.TaskStatusCompleted);
    public static TaskStatus Cancelled  = new TaskStatus(ResourceIDs.TaskStatusCancelled);

    public string description       { get { return m_description.ToString(); } }
    public override string ToString()
    {
      return m_description.ToString();
    }
    private TaskStatus(ResourceID description)
    {
      m_description = description;
    }

    private ResourceID m_description;
   
  }
}
