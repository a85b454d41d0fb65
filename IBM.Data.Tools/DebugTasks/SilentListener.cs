/*
 * A NullListener with no changes; SessionFactory.CreateSession takes this type for new sessions.
 */
namespace IBM.Data.Tools.DebugTasks
{
    public class SilentListener : NullListener
    {
        // -------------------------------- constructor ----------------------------------

        public SilentListener()
        {
        }
    }
}
