/*
 * Carries command text to a session's string handlers, stored read-only.
 */
namespace IBM.Data.Tools.DebugTasks
{
    using System;

    public class StringEventArgs : EventArgs
    {
        public readonly string Text;

        public StringEventArgs(System.String text)
        {
            Text = text;
        }
    }
}
