/*
 * Priority constants as plain ints, one apart, from Minimum at 1 up to Highest at 10; Normal is 6,
 * with five named levels below it and four above.
 */
namespace IBM.Data.Tools.Debugger
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public struct PriorityLevels
    {
        public const int Highest = 10;
        public const int VeryHigh = 9;
        public const int High = 8;
        public const int AboveNormal = 7;
        public const int Normal = 6;
        public const int BelowNormal = 5;
        public const int Low = 4;
        public const int VeryLow = 3;
        public const int Lowest = 2;
        public const int Minimum = 1;
    }
}
