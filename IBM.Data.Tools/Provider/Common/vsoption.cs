/*
 * Three cache-column names for objects that keep the base class's default behaviour. VSOption sets
 * OPTION, and each subclass overwrites it after VSOption's constructor has run.
 */
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSOption : VSDbProviderObjectBase
    {
        public VSOption(VSConnection vsConnection) : base(vsConnection)
        {            
            VSCacheElementColumnStr = "OPTION";
        }      
    }

    public class VSRoutineRS : VSOption
    {
        public VSRoutineRS(VSConnection vsConnection) : base(vsConnection)
        {
            // This runs after VSOption's constructor, so the final value is RESULTSET rather than
            // OPTION.
            VSCacheElementColumnStr = "RESULTSET";
        }
    }

    public class VSVersion : VSOption
    {
        public VSVersion(VSConnection vsConnection)
            : base(vsConnection)
        {
            // Overwrites the OPTION value set by the base constructor.
            VSCacheElementColumnStr = "VERSION";
        }
    }


}
