/*
 * Carries a session's reported result code to its int handlers.
 */
namespace IBM.Data.Tools.DebugTasks
{
    using System;

    public class IntEventArgs : EventArgs
    {
        public readonly int Value;

        public IntEventArgs(int value)
        {
            Value = value;
        }
    }
}
