/*
 * Lists the actions a stored-procedure build can request, each with a fixed integer value.
 */
using System;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Enum for Sp build/rebuild/alter/alter_rebuild/destry/querylevel/rebuild debug/alter_rebuild debug action.
    /// </summary>
    public enum SPBuildOptions
    {
        /// <summary>
        /// Values are set explicitly, so code that stores or compares the numbers keeps working if
        /// members are reordered.
        /// </summary>
        NONE = 0,
        BUILD = 1,
        REBUILD = 2,
        DESTROY = 3, // For alter procedure with complete option
        QUERYLEVEL = 4,
        BUILD_DEBUG = 5, // For build procedure with debug option
        ALTER_REBUILD = 6, // For alter procedure with rebuild option
        ALTER_REBUILD_DEBUG = 7 // For alter procedure with rebuild and debug option
    }
}
