/*
 * Carries a message and the line it refers to as event data; the internal constructor sets both
 * once, and they are exposed read-only.
 */
using System;

namespace GimInstaller
{
    class ParserEventArgs : EventArgs
    {
        private string line;
        private string message;

        internal ParserEventArgs(string _message, string _line)
        {
            message = _message;
            line = _line;
        }

        internal string Message
        {
            get
            {
                return this.message;
            }
        }
        internal string Line
        {
            get
            {
                return this.line;
            }
        }

    }
}
