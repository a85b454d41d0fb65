/*
 * Option names kept in groups: runtime, precompile through bind, and collection, after
 * OS390OPTIONS.
 */
using System;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{

    #region Options

    public enum Options390
    {
        OS390OPTIONS,

        RUNTIMEOPTIONS,
        WLM_ENVIRONMENT,
        STAY_RESIDENT,
        EXTERNAL_SECURITY,
        BUILD_OWNER,

        PRECOMPILE_OPTIONS,
        COMPILE_OPTIONS,
        PRELINK_OPTIONS,
        LINK_OPTIONS,
        BIND_OPTIONS,

        COLLECTION_ID,

        /// <summary>
        /// With implicit numbering this member is 12, so inserting earlier members shifts it.
        /// </summary>
        SELECTED_BUILT_UTILITY
    }
	#endregion
}
