/*
 * Named integer levels that run from Main at 1 to Empty at 10. The values 5 and 6 are not
 * assigned.
 */
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vdbtk
{
    [ComVisible(false)]
    internal struct Levels
    {
        public const int Empty = 10;
        public const int Diagnostics = 9;
        public const int Polling = 8;
        public const int User = 7;
        public const int Verbose = 4;
        public const int Private = 3;
        public const int Public = 2;
        public const int Main = 1;
    }
}
