/*
 * Supplies fixed name sets as enums and ten integer priority constants, with no behavior of its
 * own.
 */
namespace IBM.Data.Tools.db2vcxml
{

    /// <summary>
    /// Const values are compiled into callers; levels step down by one from Level10.
    /// </summary>
    internal struct PriorityLevels { public const int Level10 = 10, Level9 = 9, Level8 = 8, Level7 = 7, Level6 = 6, Level5 = 5, Level4 = 4, Level3 = 3, Level2 = 2, Level1 = 1; }
}
