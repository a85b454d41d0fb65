/*
 * Gives numeric progress levels as constants and defines enums for connection state and read mode.
 */
using IBM.Data.DB2;

namespace IBM.Data.Tools.Tasks
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal struct ProgressLevels
    {
        public const int Level10 = 10;

        public const int Level9 = 9;

        public const int Level8 = 8;

        public const int Level7 = 7;

        public const int Level4 = 4;

        public const int Level3 = 3;

        public const int Level2 = 2;

        public const int Level1 = 1;
    }

    /// <summary>
    /// Unknown is 0, so it is the default state.
    /// </summary>
    public enum ConnectionState2
    {
        Unknown,

        Active,

        Closed
    }

    public enum ReadMode
    {

        Default = 0
    }
}
