/*
 * Registers triggers as a per-table detail type, keyed by TABSCHEMA and TABNAME, and supplies
 * their details task. With no XML override, detail retrieval goes through the inherited code.
 * VSCacheElementStr is not set here, unlike the key providers.
 */
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSTrigger : VSProviderObjectBase<ITrigger>
    {
        public VSTrigger(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Trigger";
            VSCacheElementColumnStr = ObjectType.TRIGGER.ToString();
            ObjectTypeVal = ObjectType.TRIGGER;
            SchemaColumnName = "TABSCHEMA";
            NameColumnName = "TABNAME";
            FolderName = CNLS.loadString("TRIGGERS");
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            // The base class receives this task and runs it for the schema and name it is given.
            return TaskServer.createTaskGetTriggers(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }
    }
}
