using System;
using System.Data.Common;

using IBM.Data.Tools.Provider.Common;
using System.Globalization;

namespace IBM.Data.Tools.ModelExtension.Common
{
    public class MExtensionUtil
    {
        public MExtensionUtil()
	    {
	    }

        /// <summary>
        /// Used to write a time stamp to befined in SQL Enterprise Editor
        /// For instance, to trace messages coming back from the debugger or from DDM, a timestamp is useful.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentTimeStamp()
        {
            // Uses the current culture's format, so the text differs between machines and is meant
            // for reading in traces, not for parsing back.
            return DateTime.Now.ToString(CultureInfo.CurrentCulture.DateTimeFormat); 
        }
    }
}
