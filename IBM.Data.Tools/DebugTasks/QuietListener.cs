/*
 * A NullListener subclass that adds nothing and behaves exactly like NullListener.
 */
namespace IBM.Data.Tools.DebugTasks
{
    public class QuietListener : NullListener
    {
        // -------------------------------- constructor ----------------------------------

        public QuietListener()
        {
        }
    }
}
